using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace POS_Lx
{
    public partial class fPaymentModes : Form
    {
        private const string m_sTODO = "Configuration dialog (fConfig) end to end";

        public fPaymentModes() { }
        public void _SetChoiceData( KeyValuePair<string, string>[] i_aRegisterModes, KeyValuePair<string, string>[] i_aLexwareModes ) { throw new NotImplementedException( m_sTODO ); }
        public void _SetPaymentModes( Dictionary<string, string> i_dcPaymentModes ) { throw new NotImplementedException( m_sTODO ); }
        public Dictionary<string, string> _GetPaymentModes() { throw new NotImplementedException( m_sTODO ); }
    }
}
