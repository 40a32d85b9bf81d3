/*
 * Watches one process and, once it is gone, puts windows back from JSON snapshots left in a
 * directory. Main passes the process id and directory through setCommandLineArguments, and Run
 * starts a one-second timer. Each tick probes the process. When the probe fails, Restore_ stops
 * the timer, replays every snapshot file onto its window and deletes the files it restored, and
 * then the application exits.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Diagnostics;
using Coconut;

namespace CoconutJuice
{
    class MainController
    {
        bool is_running_ = false;
        static MainController instance_;
        Timer timer_ = new Timer();  // 1秒ごとにプロセスが生存しているかどうかを調べ、ダンプファイルの存在を確認し、生存していなかったらダンプファイルに書き出された情報から元に戻す

        public static MainController getInstance()
        {
            if( instance_ == null )
            {
                instance_ = new MainController();
            }
            return instance_;
        }

        private int process_id_ = -1;
        private string target_win_info_dirpath_ = "";

        private MainController()
        {
            timer_.Interval = 1000;
            timer_.Tick += new System.EventHandler( Tick_ );
        }

        ~MainController()
        {
            if( is_running_ )
            {
                Restore_();
            }
        }

        /// <summary>
        /// Returns 0 on success, 1 unless exactly two arguments are given, 2 for a negative id and
        /// -1 when the id does not parse; e.g. ["abc", dir] makes int.Parse throw and yields -1.
        /// </summary>
        public int setCommandLineArguments( string[] args )
        {
            try
            {
                if( args.Length != 2 ) { return 1; }
                process_id_ = int.Parse( args[0] );
                if( process_id_ < 0 ) { return 2; }
                target_win_info_dirpath_ = args[1];
            }
            catch( Exception )
            {
                return -1;
            }

            return 0;
        }

        public void Run()
        {
            // 処理開始
            is_running_ = true;
            timer_.Start();
        }

        private int Restore_()
        {
            // 目的のディレクトリが存在しないとダメ
            timer_.Tick -= new System.EventHandler( Tick_ );
            // Unhooking and stopping the timer first keeps later ticks from restoring again, and
            // clearing is_running_ stops the finalizer from repeating the work.
            timer_.Stop();
            is_running_ = false;

            if( !Directory.Exists( target_win_info_dirpath_ ) ) { return 1; }

            DirectoryInfo di = new DirectoryInfo( target_win_info_dirpath_ );
            foreach( FileInfo finfo in di.EnumerateFiles() )
            {
                // Any failure while reading, parsing or applying one file is swallowed and that
                // file is kept, so the remaining files are still restored.
                try
                {
                    // 一時ファイルからjsonを取得、元に戻す！
                    TargetWinInfo target_win_info;
                    using( StreamReader sr = new StreamReader( finfo.FullName ) )
                    {
                        target_win_info = JsonConvert.DeserializeObject<TargetWinInfo>( sr.ReadToEnd() );
                    }
                    // Reattaches the window to the parent recorded at capture, then moves it to
                    // the saved top-left; SWP_NOSIZE makes SetWindowPos ignore the zero width and
                    // height.
                    User32.SetParent( target_win_info.hwnd, target_win_info.hwnd_parent );

                    User32.SetWindowPos( target_win_info.hwnd, IntPtr.Zero, target_win_info.rect.left, target_win_info.rect.top, 0, 0,
                    User32.SWP_NOSIZE | User32.SWP_NOREDRAW | User32.SWP_NOACTIVATE | User32.SWP_NOCOPYBITS | User32.SWP_NOSENDCHANGING | User32.SWP_NOZORDER );

                    if( target_win_info.was_zoomed )
                    {
                        // もしも最大化されていた時はこのタイミングで元に戻す
                        User32.ShowWindow( target_win_info.hwnd, User32.SW_MAXIMIZE );
                    }

                    User32.SetForegroundWindow( target_win_info.hwnd );

                    // 元に戻し終わったら記録したファイルは消す
                    File.Delete( finfo.FullName );
                }
                catch( Exception )
                {
                }

            }

            return 0;

        }

        private void Tick_( object sender, EventArgs e )
        {
            // プロセスが無いかどうか
            try
            {
                // GetProcessById throws when no process has that id, which lands in the catch
                // below and triggers the restore and exit.
                Process process = Process.GetProcessById( process_id_ );
                if( process == null )
                {
                    Restore_();
                    Application.Exit();
                }

                process.Close();
                process.Dispose();
            }
            catch( Exception )
            {
                Restore_();
                Application.Exit();
            }
        }

    }
}
