/*
 * Starts the program. Main sets up visual styles, the program folder, licensing and a resolver for
 * the client's encryption library, then reads the arguments. Command arguments are broadcast to a
 * running instance first. A second instance then only forwards a show or config request and exits,
 * while the first instance opens the config form, the license dialog or the main form. tAutoImport
 * is a worker thread bound to the main form that polls request flags about once a second, runs
 * article, receipt and customer imports and reports through balloon tips.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using POS_Lx.DlgMessageBox;
using POS_Lx.Win32;
using Xlicense;


namespace POS_Lx
{
    static class Program
    {
        public const string m_sPROGRAM_ID = "Lx2Kasse";
        public const string m_sVERSION = "1.54 für 2022";
        public const string m_sVERSION_LX_YEAR = "2022";
        public const string m_sNAME = "Lx2Kasse";

        /// <summary>
        /// Backslashes become dashes, so C:\Pos\Lx2Kasse.exe yields C:-Pos-Lx2Kasse.exe;
        /// SingleInstance registers its window messages with this value, tying them to the install
        /// path.
        /// </summary>
        public static string m_sAPPLICATION    = Application.ExecutablePath.Replace( '\\', '-' );
        public static string m_sEvalLicenseText;
        public static Config m_rConfig         = new Config();
        public static bool   m_bIsXAdmin       = false;
        public static bool m_bXAdmin_Daily_Receipts = false;
        private static string m_sPath;
        /// <summary>
        /// Filled lazily by GetPathAPPDATA and cached; null means not yet computed.
        /// </summary>
        private static string m_sPathAPPDATA   = null;
        /// <summary>
        /// Read by the assembly resolver, which gives up while it is null.
        /// </summary>
        private static string m_sPath_LEXCLIENT = null;
        /// <summary>
        /// First argument, or null when none was given; m_saArgs then stays null too.
        /// </summary>
        private static string m_sArg0;
        private static string[] m_saArgs;
        private static fMain m_fMain;

        
        public const string m_sURL_LICENSE_MANUAL = "http://licensing.example/EVBENIA/xlicense/customer.php";
        public const string m_sURL_LICENSE_AUTO = "http://licensing.example/EVBENIA/xlicense/customer.php?mode=auto&req=";
        public const string m_sURL_UPDATE = "http://licensing.example/EVBENIA/xlicense/update/Lx2Kasse/";

        /// <summary>
        /// Display names of optional features; IsFeatureActive maps each one to a license code.
        /// </summary>
        public const string m_sF_POS_KUNDEN_IMPORT         = "Kundenimport";
        public const string m_sF_POS_KUNDEN_NUMMER_IN_BELEG = "Kundennummer in Beleg";
        public const string m_sF_POS_ZAHLUNGSARTEN         = "Zahlungsarten zuordnen";
        public const string m_sF_LEX_KOSTENSTELLE = "Kostenstelle";
                          
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
         

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault( false );
            Application.ApplicationExit += Application_ApplicationExit;

            // CodeBase is a URI, so the directory comes back with a file: prefix that SetPath
            // strips. This must run before Setup, which reads GetPath and, through the fallback in
            // GetPathAPPDATA, may depend on it a second time.
            SetPath( Path.GetDirectoryName( Assembly.GetExecutingAssembly().GetName().CodeBase ) );
            string sURLXLicenseUpdate    = m_sURL_UPDATE + m_sVERSION_LX_YEAR + "/";

            // The third value joins m_sVERSION_LX_YEAR and m_sVERSION with a dash, and the update
            // address ends with the year and a slash.
            Xlicense.Xlicense.Setup(
                Program.m_sPROGRAM_ID,
                m_sVERSION,
                m_sVERSION_LX_YEAR + "-" + Program.m_sVERSION,
                Program.GetPath(),
                Program.GetPathAPPDATA(),
             m_sURL_LICENSE_AUTO,
             m_sURL_LICENSE_MANUAL,
                sURLXLicenseUpdate );

            // A missing client path is only reported; startup continues and the resolver then
            // returns null for the encryption library.
            m_sPath_LEXCLIENT = DortaNex.xLx.LxGetProgramPath();
            if( string.IsNullOrEmpty( m_sPath_LEXCLIENT ) )
            {
                MessageBox.Show( "Pfad zum Lexware-Client nicht gefunden." );
            }
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

            m_sArg0 = null;
            if( args.Length > 0 )
            {
                m_sArg0 = args[0];
                m_saArgs = args;
            }

            // Must follow the assignments above. It posts commands such as articles to the
            // instance already running and sets the xadmin flags, before the single-instance check
            // decides whether this process stays.
            CheckStandardActivities();
              
            // A second instance never opens a window. Without arguments it asks the first one to
            // come forward, with config or license it asks for its configuration, and with other
            // arguments it relies on the broadcast already posted.
            if( !SingleInstance.IsSingleInstance() )
            {
                if( args.Length == 0 )
                {
                    SingleInstance.ShowFirstInstance();
                } else
                if( m_sArg0 == "config" || m_sArg0 == "license" )
                {
                    SingleInstance.ShowConfig();
                }
                Application.Exit();
                return;
            }
            if( m_sArg0 != null )
            {
                if( m_sArg0 == "config" )
                {
                    // Refreshes license and feature state before the configuration form is shown.
                    VerifyLicense();
                    VerifyFeatures();
                    Application.Run( new fConfig() );
                    return; 
                } else
                if( m_sArg0 == "license" )
                {
                    // Main returns right after this call, so m_fMain stays null.
                    Xlicense.Xlicense.ShowLicenseDialog( null );
                    return;
                }
            }
            // The flag is true only for a start without arguments; a start with articles, for
            // example, passes false.
            m_fMain = new fMain( m_saArgs == null || m_saArgs.Length == 0 );
            Application.Run( m_fMain );
        }

        private static void Application_ApplicationExit( object sender, EventArgs e )
        {
            Console.WriteLine( "event: Application_ApplicationExit" );
            // m_fMain is null after the config or license path, so nothing needs stopping then.
            if( m_fMain != null )
            {
                m_fMain.ThreadStop();
            }
        }

        /// <summary>
        /// Computes the folder once: the common application data folder plus a vendor folder and
        /// m_sNAME, created if possible with failures ignored. If the common folder does not exist,
        /// GetPath is used instead.
        /// </summary>
        public static string GetPathAPPDATA()
        {
            if( m_sPathAPPDATA == null )
            {
                m_sPathAPPDATA = Environment.GetFolderPath( Environment.SpecialFolder.CommonApplicationData );
                if( Directory.Exists( m_sPathAPPDATA ) )
                {
                    m_sPathAPPDATA = Path.Combine( m_sPathAPPDATA, "tornerel_GmbH", m_sNAME );
                    try
                    {
                        Directory.CreateDirectory( m_sPathAPPDATA );
                    } catch { }
                }
                else
                {
                    m_sPathAPPDATA = GetPath();
                }
            }
            return m_sPathAPPDATA;
        }

        public static string GetPath()
        {
            return m_sPath;
        }

        /// <summary>
        /// Example: file:\C:\Pos becomes C:\Pos; a path without the prefix is kept unchanged.
        /// </summary>
        public static void SetPath( string i_sPath )
        {
            const string sPREFIX = "file:\\";
            if( i_sPath.StartsWith( sPREFIX ) )
            {
                i_sPath = i_sPath.Substring( sPREFIX.Length );
            }
            m_sPath = i_sPath;
        }

        /// <summary>
        /// Only the first argument selects a broadcast; xadmin and xdailyreceipts count at any
        /// position. Returns false only when xadmin is present.
        /// </summary>
        public static bool CheckStandardActivities()
        {
            bool bContinue = true;
            if( m_sArg0 != null )
            {
                if( m_sArg0 == "articles" )
                {
                    SingleInstance.Articles();
                } else
                if( m_sArg0 == "articlesfull" )
                {
                    SingleInstance.ArticlesFull();
                } else
                if( m_sArg0 == "receipts" )
                {
                    SingleInstance.Receipts();
                } else
                if( m_sArg0 == "customers" )
                {
                    SingleInstance.Customers();
                } else
                if( m_sArg0 == "exit" )
                {
                    SingleInstance.Exit();
                }
            }
            if( m_saArgs != null )
            {
                if( m_saArgs.Contains( "xadmin" ) )
                {
                    bContinue    = false;
                    m_bIsXAdmin = true;
                }
                    if( m_saArgs.Contains( "xdailyreceipts" ) )
                {
                    m_bXAdmin_Daily_Receipts = true;
                }
                    
            }
            return bContinue;
        }

        /// <summary>
        /// Returns true on the first process named Framework whose window title starts with the
        /// product prefix or whose name matches; a listing failure or no match gives false.
        /// </summary>
        public static bool CheckRunningLX()
        {
            Process[] ProcList = null;
            try
            {
                ProcList = Process.GetProcessesByName( "Framework" );
            } catch( Exception )
            {
            }
            if( ProcList != null )
            {
                foreach( Process proc in ProcList )
                {
                    if( proc.MainWindowTitle.StartsWith( "Lexware" ) || proc.ProcessName == "Framework" )
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Writes into the program folder, replacing a file of that name; a failure is shown in an
        /// ownerless error box, not thrown.
        /// </summary>
        public static void WriteFile( string i_sName, string[] i_saLines )
        {
            string sPATH = Path.Combine( GetPath(), i_sName );
            try
            {
                File.WriteAllLines( sPATH, i_saLines );
            } catch( Exception e )
            {
                    
                Msg.ShowError( e, null );
            }
        }

        /// <summary>
        /// Resolves only the encryption library, loading it from the client folder by code base.
        /// Any other name, a missing client path or a failed load returns null, so the normal
        /// resolution failure follows.
        /// </summary>
        static Assembly CurrentDomain_AssemblyResolve( object sender, ResolveEventArgs args )
        {
            AssemblyName assemblyName = new AssemblyName( args.Name );
            string sPath = null;

            if( assemblyName.Name == "Lexware.Common.Encryption" )
            {
                sPath = m_sPath_LEXCLIENT;
            }
            if( sPath == null )
            {
                return null;
            }
            assemblyName.CodeBase = Path.Combine( sPath, assemblyName.Name + ".dll" );
            Assembly assembly = null;
            try
            {
                assembly = Assembly.Load( assemblyName );
            } catch( Exception )
            {
            }
            return assembly;
        }

        /// <summary>
        /// Refreshes feature data before verifying; the license text output lands in
        /// m_sEvalLicenseText.
        /// </summary>
        public static bool VerifyLicense()
        {
            bool bSleep;
            Xlicense.Xlicense.UpdateFeatures( out bSleep );
            if( !Xlicense.Xlicense.VerifyLicense( out m_sEvalLicenseText ) )
            {
                return false;
            }
            return true;
        }
        public static bool VerifyFeatures()
        {
            if( !Xlicense.Xlicense.VerifyFeatures( new string[] { m_sVERSION_LX_YEAR, "" } ) )
            {
                return false;
            }
            return true;
        }
        public static bool HasFeaturePOS( string i_sFeaturePOS )
        {
            return Xlicense.Xlicense.HasFeature( i_sFeaturePOS, 1 );
        }
        /// <summary>
        /// Any name outside the four feature constants yields false without asking the license.
        /// </summary>
        public static bool IsFeatureActive( string i_sFeature )
        {
            bool bYes = false;
            if( i_sFeature == m_sF_POS_KUNDEN_IMPORT )
            {
                bYes = HasFeaturePOS( "KndnImprt" ); //check license
            } else
            if( i_sFeature == m_sF_POS_KUNDEN_NUMMER_IN_BELEG )
            {
                bYes = HasFeaturePOS( "KndnNrBlg" ); //check license
            } else
            if( i_sFeature == m_sF_POS_ZAHLUNGSARTEN )
            {
                bYes = HasFeaturePOS( "Zhlngsrtn" ); //check license
            } else
            if( i_sFeature == m_sF_LEX_KOSTENSTELLE )
            {
                bYes = HasFeaturePOS( "Kstnstl" ); //check license
            }
            return bYes;
        }
    }

    /// <summary>
    /// Other threads set request flags through the Msg methods; Run, on its own thread, checks them
    /// about once a second and does the work through the Import singleton.
    /// </summary>
    class tAutoImport
    {
        private bool m_bActive = true;
        private bool m_bPaused = false;
        private bool m_bMsgShowConfig = false;
        /// <summary>
        /// The quick flag travels with the articles request and is read and reset together with it
        /// in Run.
        /// </summary>
        private bool m_bMsgArticles = false; private bool m_bMsgArticles_DoQuick;
        private bool m_bMsgReceipts = false;
        private bool m_bMsgCustomers = false;
        private Thread m_tThread = null;
        private fMain m_fMain;
        private ShowMe m_rShowMe;
        private ShowBalloonTip m_rShowBalloonTip;
        public tAutoImport( fMain i_rForm )
        {
            m_fMain = i_rForm;
            m_rShowMe = m_fMain.ShowMe;
            m_rShowBalloonTip = m_fMain.ShowBalloonTip;
        }
        /// <summary>
        /// Creates the thread only once; after Stop the field stays set, so a later Start does
        /// nothing.
        /// </summary>
        public void Start()
        {
            if( m_tThread == null )
            {
                m_tThread = new Thread( Run );
                m_tThread.Start();
            }
        }
        /// <summary>
        /// Interrupt wakes a sleeping Run so it sees m_bActive at once; Join waits at most five
        /// seconds, and errors from either are ignored.
        /// </summary>
        public void Stop()
        {
            m_bActive = false;
            if( m_tThread != null )
            {
                try
                {
                    m_tThread.Interrupt();
                    m_tThread.Join( 5000 ); //stop and join
                } catch( Exception ) { }
            }
        }
        /// <summary>
        /// Has no body, so a request is picked up by the next poll of Run, up to about a second
        /// later.
        /// </summary>
        public void Notify()
        {
        }

        public void Pause()
        {
            m_bPaused = true;
        }
        public void Continue()
        {
            m_bPaused = false;
        }

        public void MsgShowConfig()
        {
            m_bMsgShowConfig = true;
            Notify();
        }
        public void MsgArticles( bool i_bQuick )
        {
            m_fMain.ShowWindowIfDialogOpen();
            m_bMsgArticles_DoQuick = i_bQuick; m_bMsgArticles = true;
            Notify();
        }
        public void MsgReceipts()
        {
            m_fMain.ShowWindowIfDialogOpen();
            m_bMsgReceipts = true;
            Notify();
        }
        public void MsgCustomers()
        {
            m_fMain.ShowWindowIfDialogOpen();
            m_bMsgCustomers = true;
            Notify();
        }

        /// <summary>
        /// Each pass handles a config request, waits while paused, then runs articles, receipts and
        /// customers in that order and sleeps a second. Failures become balloon tips through Invoke
        /// on the form's thread, and a failing Invoke is ignored.
        /// </summary>
        public void Run()
        {
            while( m_bActive )
            {
                if( m_bMsgShowConfig )
                {
                    Import.GetInstance().ShowConfigWindow();
                    Exception eError = null;
                    try
                    {
                        Import.GetInstance().SetConfig( i_bForReceipts: false );
                    } catch( Exception e ) { eError = e; }
                    if( eError != null )
                    {
                        try
                        {
                            m_fMain.Invoke( m_rShowBalloonTip, "Konfigurationsfehler: " + eError.Message );
                        } catch( Exception )
                        { }
                    }
                    m_bMsgShowConfig = false;
                }

                // Also ends when Stop clears m_bActive; an interrupt raised in Sleep is caught
                // here.
                while( m_bPaused && m_bActive )
                {
                    try
                    {
                        Thread.Sleep( 1000 );
                    } catch( Exception ) { }
                }

                if( m_bMsgArticles )
                {
                    // Both flags are cleared before the import, so a request made while it runs is
                    // kept for the next pass.
                    bool l_bQuick = m_bMsgArticles_DoQuick;
                    m_bMsgArticles = false; m_bMsgArticles_DoQuick = false;
                    try
                    {
                        m_fMain.Invoke( m_rShowBalloonTip, "Artikel werden abgeglichen..." );
                    } catch( Exception )
                    { }
                    Exception eError = null;
                    try
                    {
                        Import.GetInstance().ImportArticles( l_bQuick );
                    } catch( Exception e ) { eError = e; }
                    if( eError != null )
                    {
                        try
                        {
                            m_fMain.Invoke( m_rShowBalloonTip, "Fehler Artikelabgleich:\n" + eError.Message );
                        } catch( Exception )
                        { }
                    }
                }
                if( m_bMsgReceipts )
                {
                    m_bMsgReceipts = false;
                    try
                    {
                        m_fMain.Invoke( m_rShowBalloonTip, "Belege werden gesucht..." );
                    } catch( Exception )
                    { }
                    Exception eError = null;
                    try
                    {
                        Import.GetInstance().ImportReceipts();
                    } catch( Exception e ) { eError = e; }
                    if( eError != null )
                    {
                        try
                        {
                            m_fMain.Invoke( m_rShowBalloonTip, "Fehler Belegabgleich:\n" + eError.Message );
                        } catch( Exception )
                        { }
                    }
                }
                if( m_bMsgCustomers )
                {
                    m_bMsgCustomers = false;
                    try
                    {
                        m_fMain.Invoke( m_rShowBalloonTip, "Kunden werden gesucht..." );
                    } catch( Exception )
                    { }
                    Exception eError = null;
                    try
                    {
                        Import.GetInstance().ImportCustomers();
                    } catch( Exception e ) { eError = e; }
                    if( eError != null )
                    {
                        try
                        {
                            m_fMain.Invoke( m_rShowBalloonTip, "Fehler Kundenabgleich:\n" + eError.Message );
                        } catch( Exception )
                        { }
                    }
                }

                try
                {
                    Thread.Sleep( 1000 );
                } catch( Exception ) { }
            }
            if( !m_bActive )
            {
                Import.GetInstance().StopLoops();
            }
        }
    }
}
