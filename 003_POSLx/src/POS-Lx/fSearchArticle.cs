using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace POS_Lx
{
    public partial class fSearchArticle : Form
    {
        private const string m_sTODO = "Configuration dialog (fConfig) end to end";

        public fSearchArticle( bool i_bConfig ) { }
        public KeyValuePair<string, string> m_kvArticle { get { throw new NotImplementedException( m_sTODO ); } }
    }
}
