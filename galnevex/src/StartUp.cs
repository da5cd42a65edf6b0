/*
 * Two entry points start the same MainWindow. Main runs it as the process's message loop.
 * MainLaunchpad builds it once when a launcher form hosts the program and reuses it on later calls
 * through the shared static mainWindow. An exception that reaches the AppDomain handler is
 * reported once and then ends the process.
 */
using penmapcore.net;
using GalsaNor;
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace galnevex
{
  public class StartUp
  {
    private static bool _hadUnhandledException;
    /// <summary>
    /// Null until MainLaunchpad first runs; Main never sets it.
    /// </summary>
    public static MainWindow mainWindow;

    [STAThread]
    public static void Main(string[] args)
    {
      // Registered first, so exceptions that the try below does not catch, such as those on other
      // threads, still get reported.
      AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);
      try
      {
        Application.Run(new MainWindow(args));
      }
      catch (Exception ex)
      {
        MessageBox.Show("Error[2]: " + ex.Message + "  " + ex.InnerException);
      }
    }

    public static intaface MainLaunchpad(string[] args, Form lp)
    {
      primitives.LaunchpadDiagnostic("------ MainLaunchpad ------");
      if (args != null)
      {
        for (int index = 0; index < args.Length; ++index)
          primitives.LaunchpadDiagnostic("-- Args " + index.ToString() + " : " + args[index]);
      }
      if (lp != null)
        primitives.LaunchpadDiagnostic("---- MainLaunchpad LP ----");
      try
      {
        // The first call builds the window and records the launcher form. Later calls reuse the
        // window, and a first argument of /C or /O, with args[1] passed on for /O, replays the
        // matching startup picker choice.
        if (StartUp.mainWindow == null)
        {
          StartUp.mainWindow = new MainWindow(args);
          global.intface.launchpad = lp;
        }
        else
        {
          StartUp.mainWindow.Hide();
          StartUp.mainWindow.BringToFront();
          if (args[0] == "/C")
            StartUp.mainWindow.StartUpPicker_Event(null, new MultiPurposeEventArgs(true, 1));
          else if (args[0] == "/O")
            StartUp.mainWindow.StartUpPicker_Event(null, new MultiPurposeEventArgs(true, 5, args[1]));
        }
        StartUp.mainWindow.Show();
        // Maximised once shown: under Mono a state set on a hidden window never reaches the
        // window manager, which dropped the maximised state when the window was last hidden, so a
        // reused window came back at its handheld size.
        StartUp.mainWindow.WindowState = FormWindowState.Maximized;
        StartUp.mainWindow.BringToFront();
        StartUp.mainWindow.Refresh();
        // Only the first /V: argument counts, because every branch below breaks out of the loop. A
        // bare /V: zooms to the full limits, a view that ParseView accepts is fitted to the client
        // area, and one it rejects leaves the zoom unchanged.
        foreach (string str in args)
        {
          if (str.StartsWith("/V:"))
          {
            string tempstr = string.Empty;
            if (str.Length > 3)
              tempstr = str.Substring(3);
            PenmapInfo penmapInfo = new PenmapInfo();
            if (tempstr.Length == 0)
            {
              global.intface.zoomlimits();
              break;
            }
            if (penmapInfo.ParseView(tempstr))
            {
              rboxrec rectallmap1 = new rboxrec(penmapInfo.NorthWest.x, penmapInfo.SouthEast.y, penmapInfo.SouthEast.x, penmapInfo.NorthWest.y);
              global.intface.setzoomforareafit(global.intface.GetClearClientRectangle(), rectallmap1);
              break;
            }
            break;
          }
        }
        global.intface.RedrawMap(RedrawMapMode.RealEverything);
        primitives.LaunchpadDiagnostic("---- MainLaunchpad Done ----");
        // Returns the shared interface for the launcher to drive; null means the start failed
        // after the error was shown.
        return global.intface;
      }
      catch (Exception ex)
      {
        MessageBox.Show("Error[2]: " + ex.Message + "  " + ex.InnerException);
        return null;
      }
    }

    private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
      // The flag stops a second failure, raised while the first is still being reported, from
      // showing another dialog.
      if (StartUp._hadUnhandledException)
        return;
      StartUp._hadUnhandledException = true;
      string message;
      Exception exceptionObject = e.ExceptionObject as Exception;
      if (exceptionObject != null)
      {
        // Out-of-memory is recognised either directly or one level down as the inner exception,
        // and it gets its own message.
        OutOfMemoryException outOfMemoryException = exceptionObject as OutOfMemoryException;
        if (outOfMemoryException == null && exceptionObject.InnerException != null)
          outOfMemoryException = exceptionObject.InnerException as OutOfMemoryException;
        message = outOfMemoryException != null ? AATools.GetTrText("_messBx004") : AATools.GetTrText("_messBx003");
      }
      else
        message = AATools.GetTrText("_messBx003") + " " + e.ExceptionObject.ToString();
      StartUp.ShowError(message);
      // The process is killed right after the dialog, so nothing else runs once the failure has
      // been reported.
      Process.GetCurrentProcess().Kill();
    }

    private static void ShowError(string message)
    {
      MessageBox.Show(message, AATools.GetTrText("_gl_Penmap"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
    }

    /// <summary>
    /// Four distinct values, 0 to 3. The aliases all equal Classic, so a switch cannot list Classic
    /// and one of them as separate cases.
    /// </summary>
    public enum StartMode
    {
      Classic,
      LaunchpadNew,
      LaunchpadOpen,
      CommandLine,
      // The plain start of the program itself, under the names the other files use for it.
      Normal = Classic,
      normal = Classic,
      Default = Classic,
      Demo = Classic,
    }
  }
}
