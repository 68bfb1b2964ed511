using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace POS_Lx
{
    public partial class fConfigLxDbUser : Form
    {
        private const string m_sTODO = "Configuration dialog (fConfig) end to end";

        public fConfigLxDbUser() { }
        public void _SetUser( string i_sName, string i_sPassword ) { throw new NotImplementedException( m_sTODO ); }
        public string _GetUserName() { throw new NotImplementedException( m_sTODO ); }
        public string _GetUserPassword() { throw new NotImplementedException( m_sTODO ); }
    }
}
