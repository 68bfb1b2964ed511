/*
 * Routes user-facing messages two ways. Msg shows them at once in message boxes. MsgHandler serves
 * both libraries' message-handler interfaces but only collects errors, and debug lines when
 * enabled, for the caller to read back later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DortaNex;

namespace POS_Lx.DlgMessageBox
{
    class Msg
    {
        public static void Show( string i_sMessage, string i_sCaption )
        {
            MessageBox.Show( i_sMessage, i_sCaption );
        }
        public static void ShowInfo( string i_sMessage )
        {
            MessageBox.Show( i_sMessage, "Info" );
        }
        /// <summary>
        /// With an owner form the box is modal to that form; with null it has no owner.
        /// </summary>
        public static void ShowError( string i_sMessage, Form i_rForm )
        {
            if( i_rForm != null )
            {
                MessageBox.Show(i_rForm, i_sMessage, "Fehler" );
            } else
            {
                MessageBox.Show( i_sMessage, "Fehler" );
            }
        }
        public static void ShowError( Exception e, Form i_rForm )
        {
            if( i_rForm != null )
            {
                MessageBox.Show( i_rForm, e.Message, "Ausnahmefehler" );
            } else
            {
                MessageBox.Show( e.Message, "Ausnahmefehler" );
            }
        }
    }

    class MsgHandler : DortaNex.iMessageHandler, LorraTra.iMessageHandler
    {
        private bool m_bDebug;
        private List<string> m_saDebug = new List<string>();
        private List<string> m_saErrors = new List<string>();
        public MsgHandler( bool i_bDebug = false )
        {
            m_bDebug = i_bDebug;
        }

        /// <summary>
        /// Info messages are dropped.
        /// </summary>
        public void ShowInfo( string i_sInfo )
        {
        }
        public void ShowError( string i_sError )
        {
            m_saErrors.Add( i_sError );
        }
        public void ShowError( Exception e )
        {
            m_saErrors.Add( e.Message );
        }
        /// <summary>
        /// Lines are kept only when the handler was built with debug on; otherwise GetDebug returns
        /// an empty array.
        /// </summary>
        public void LogDebug( string i_sDebug )
        {
            if( m_bDebug )
            {
                m_saDebug.Add( i_sDebug );
            }
        }
        /// <summary>
        /// Returns a new array, so errors added later do not appear in one already handed out.
        /// </summary>
        public string[] GetErrors()
        {
            return m_saErrors.ToArray();
        }
        public string[] GetDebug()
        {
            return m_saDebug.ToArray();
        }
    }
}
