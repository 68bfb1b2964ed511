using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace POS_Lx
{
    public partial class fChangeSerialNo : Form
    {
        private const string m_sTODO = "Receipt import, register to Lexware";

        public fChangeSerialNo( string i_sArticleNo, string i_sArticleName, KeyValuePair<string, string>[] i_aSerialNos ) { }
        public string GetSelected() { throw new NotImplementedException( m_sTODO ); }
    }
}
