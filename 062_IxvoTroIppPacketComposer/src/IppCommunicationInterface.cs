/*
 * Keeps one shared serial IPP link and connection behind a lazily created singleton and passes
 * opening, sending, receiving and closing through to them. CreateLinkAndConnection must run before
 * OpenConnection, ReceivePackage or SendPackageInternal, since those use the connection it builds.
 * New-package events from the connection are raised again through this object's own event.
 * CloseTheCommunication disposes both and sets them to null, so a later CreateLinkAndConnection
 * builds fresh ones.
 */
using System;
using System.Threading;
using Elsalix.SDK.Ipp;
using IxvoTro.TraceAndConsoleHelper;

namespace IxvoTro.IppPacketComposer
{
  public class IppCommunicationInterface
  {
    /// <summary>
    /// Milliseconds waited before each open attempt and again after closing.
    /// </summary>
    private const int ConnCloseTimeOut = 750;
    private static IppCommunicationInterface _instance;
    private static readonly object InstanceLocker = new object();
    private IppConnection _ippConnection;
    private SerialIppLink _link;
    private bool _isDisposed;

    public static IppCommunicationInterface Instance
    {
      get
      {
        if (_instance == null)
        {
          // The second null check inside the lock stops two threads that both saw null from
          // building two instances.
          lock (InstanceLocker)
          {
            if (_instance == null)
            {
              _instance = new IppCommunicationInterface();
            }
          }
        }
        return _instance;
      }
    }

    public event IppConnection.NewIppPackageEventHandler NewIppPackageEventHandle;

    //-----------------------------------------------------------------------------
    //--------------------------- PUBLIC METHODS ----------------------------------
    //-----------------------------------------------------------------------------

    #region Public methodes

    public void CreateLinkAndConnection(string comPort, int boudRate, int? bluetoothLag)
    {
      // An existing link is kept, so a different port or baud rate passed later has no effect
      // until CloseTheCommunication clears it.
      if(_link == null)
      {
        // A null bluetoothLag gives a link built with false and a lag of 0.
        if(bluetoothLag.HasValue)
        { _link = new SerialIppLink(comPort, boudRate, true, bluetoothLag.Value); }
        else
        { _link = new SerialIppLink(comPort, boudRate, false, 0); }
      }

      if(_ippConnection == null)
      { CreateConnection(); }
    }

    private void CreateConnection()
    {
      if(_link == null)
      {
        throw new Exception("Link not defined! SerialIppLink first!");
      }

      _ippConnection = new IppConnection(_link, 5000, 5000, 4);
      // Subscribers attach to NewIppPackageEventHandle on the singleton, so they stay attached
      // when the connection is rebuilt.
      _ippConnection.NewIppPackage += IppConnectionOnNewIppPackage;
    }

    private void IppConnectionOnNewIppPackage(object sender, EventArgs eventArgs)
    {
      NewIppPackageEventHandle?.Invoke(sender, eventArgs);
    }

    public bool IsOpen()
    {
      if(_ippConnection == null)
      {
        return false;
      }

      return _ippConnection.IsOpen;
    }
    
    public void OpenConnection()
    {
      // At most 5 attempts, each returning as soon as IsOpen is true; any exception is logged and
      // rethrown at once, so retries happen only when Open returns without opening.
      for(int i = 0; i < 5; i++)
      {
        try
        {
          if(IsOpen())
          {
            return;
          }

          TraceAndConsoleHelper.TraceAndConsoleHelper.TraceWriteLine($"TimeOut on open: {ConnCloseTimeOut}");
          Thread.Sleep(ConnCloseTimeOut);
          _ippConnection.Open();
          Thread.Sleep(350);
        }
        catch(Exception e)
        {
          TraceAndConsoleHelper.TraceAndConsoleHelper.TraceWriteLine(string.Format("Exc. on opening Connection:\r\n{0}", e));
          throw;
        }
      }

      throw new Exception("Could not open SerialPort - 5 time retry...");
    }
    
    public void CloseTheCommunication()
    {
      TraceAndConsoleHelper.TraceAndConsoleHelper.TraceWriteLine("Disposing IppCommunicationInterface");

      // The connection is disposed before the link it was built on.
      _ippConnection?.Dispose();
      _link?.Dispose();
      
      _ippConnection = null;
      _link = null;

      Thread.Sleep(ConnCloseTimeOut); 
    }
    
    public IppConnection.ReceiveResult ReceivePackage(out IIppPackage receivedPackage)
    {
      return _ippConnection.ReceivePackage(out receivedPackage);
    }
    
    internal IppConnection.SendResult SendPackageInternal(IIppPackage package)
    {
      return _ippConnection.SendPackage(package);
    }

    #endregion Public methodes

    /// <summary>
    /// The flag makes a second call do nothing, while Instance still returns this same object
    /// afterwards.
    /// </summary>
    public void Dispose()
    {
      if(!_isDisposed)
      {
        CloseTheCommunication();
        _isDisposed = true;
      }
    }
  }
}
