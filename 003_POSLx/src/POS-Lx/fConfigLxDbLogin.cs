using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace POS_Lx
{
    public partial class fConfigLxDbLogin : Form
    {
        private const string m_sTODO = "Configuration dialog (fConfig) end to end";

        public fConfigLxDbLogin() { }
        public void _SetDbLoginPassword( string i_sPassword ) { throw new NotImplementedException( m_sTODO ); }
        public string _GetDbLoginPassword() { throw new NotImplementedException( m_sTODO ); }
    }
}
