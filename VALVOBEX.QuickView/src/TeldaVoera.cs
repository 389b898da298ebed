/*
 * Drives one networked camera from the host: each public command opens its own TCP connection to
 * the camera's address, sends one binary message built from a command code, a data-type code and
 * ASCII resource names, and for most commands reads one reply and maps it to a bool or string.
 * Separately, one background thread listens for UDP datagrams on port 6666 and raises
 * FolderModified for each one received. The two sides share only cameraIP. Assigning CameraIP both
 * supplies the address for the TCP commands and starts the listener, so it must happen before
 * either is useful.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Text;

namespace VALVOBEX.QuickView
{
	/// <summary>
	/// Represents a filewatcher for a camera
	/// 
	/// Example:
	///			TeldaVoera tc = new TeldaVoera("X", "TELDAVO PM290");
	/// 
	/// </summary>
	public class TeldaVoera : IDisposable
	{
		#region Construction

		/// <summary>
		/// Creates this instance's UDP listener thread; setting CameraIP starts it. The thread keeps
		/// running until a socket error or Dispose.
		/// </summary>
		public TeldaVoera(string driveLetter, string name)
		{
			if (driveLetter == null || name == null)
				throw new System.ArgumentNullException();

			this.driveLetter = driveLetter;
			cameraName = name;

			// The thread is created once per instance and a Thread cannot be started twice, so the
			// listener runs at most once per object.
			listenThread = new Thread(new ThreadStart(ListenThreadFunc));
		}

		#endregion

		#region Events

		/// <summary>
		/// Event raised when the contents of the camera folder has been modified
		/// </summary>
		public event FolderModifiedEventHandler FolderModified;
		public delegate void FolderModifiedEventHandler(object sender, EventArgs e);

		#endregion

		#region Properties

		public string DriveLetter {get{return driveLetter;}}
		public string CameraName {get{return cameraName;}}
		/// <summary>
		/// Later assignments change the address used by the TCP commands and by each new listener
		/// iteration, but they never restart a listener that has already ended. Assigning an empty
		/// string first starts a thread that returns at once.
		/// </summary>
		public string CameraIP {get{return cameraIP;}
								set{cameraIP = value;
									if (listenThread.ThreadState == ThreadState.Unstarted) listenThread.Start();}}

		#endregion

		#region TCP Commands, host to camera

		/// <summary>
		/// Sends a single write-data message and closes the socket without reading a reply, so true
		/// means only that Send finished.
		/// </summary>
		public bool StoreAnImage()
		{
			// An empty address returns false before any socket is created.
			if (cameraIP.Length == 0) return false;

			Socket s = null;
			try
			{
				s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			}
			catch
			{
				return false;
			}

			// The parse sits outside any try, so an address IPAddress.Parse rejects throws out to
			// the caller.
			IPAddress cameraAddr = IPAddress.Parse(cameraIP);
			IPEndPoint remoteEP = new IPEndPoint(cameraAddr, USER_PORT);

			try
			{
				s.Connect(remoteEP);
			}
			catch
			{
				s.Close();
				return false;
			}

			ASCIIEncoding ae = new ASCIIEncoding();

			int byteCount = ae.GetByteCount ( ".image.file.autostore" );

			// Layout is command, type, name, a zero separator, one value byte; the 21-byte name
			// gives 2+21+1+1 = 25 bytes.
			Byte [] commBytes = new Byte[2+byteCount+1+1];

			commBytes[0] = RESLIB_COMM_WRITE_DATA;
			commBytes[1] = RES_BOOL;

			Byte [] tmpBytes = ae.GetBytes ( ".image.file.autostore" );
			int commByteCount = 2;
			foreach ( Byte thisByte in tmpBytes )
			{
				commBytes[commByteCount++] = thisByte;
			}

			// Index 2+byteCount keeps the array's default zero as the separator; the last byte
			// carries the value 1 (the same number as RES_BOOL).
			commBytes[2+byteCount+1] = RES_BOOL;

			try
			{
				s.Send(commBytes);
			}
			catch
			{
				s.Close();
				return false;
			}

			s.Close();

			return true;
		}

		/// <summary>
		/// Asks the camera to create an instance and returns the name from its reply, or an empty
		/// string on any failure.
		/// </summary>
		public string CreateResource()
		{

			string retString = string.Empty;

			if (cameraIP.Length == 0) return retString;

			Socket s = null;
			try
			{
				s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			}
			catch
			{
				return retString;
			}

			IPAddress cameraAddr = IPAddress.Parse(cameraIP);
			IPEndPoint remoteEP = new IPEndPoint(cameraAddr, USER_PORT);

			try
			{
				s.Connect(remoteEP);
			}
			catch
			{
				s.Close();
				return retString;
			}

			ASCIIEncoding ae = new ASCIIEncoding();

			int byteCount = ae.GetByteCount ( "appl.fileWatch" );

			// The 14-byte class name gives 1+14+1 = 16 bytes; the last byte stays zero as a
			// terminator.
			Byte [] commBytes = new Byte[1+byteCount+1];

			commBytes[0] = RESLIB_COMM_CREATE_INSTANCE;

			Byte [] tmpBytes = ae.GetBytes ( "appl.fileWatch" );
			int commByteCount = 1;
			foreach ( Byte thisByte in tmpBytes )
			{
				commBytes[commByteCount++] = thisByte;
			}


			try
			{
				s.Send(commBytes);
			}
			catch
			{
				s.Close();
				return retString;
			}

			Byte[] replyBuffer = new Byte[256];

			// Receive is outside any try, so a socket error here throws to the caller.
			int bytesRead = s.Receive(replyBuffer);

			// Success needs the create-response code and a zero status byte; an error response and
			// any other reply both give an empty string.
			if (replyBuffer[0] == RESLIB_COMM_CREATE_RESPONSE && replyBuffer[1] == 0)
			{
				string resName = ae.GetString(replyBuffer, 2, bytesRead-2);
				s.Close();
				// Drops the first and last characters of the decoded text, so six bytes after the
				// header give a four-character name.
				retString = resName.Substring(1, resName.Length - 2);
				return retString;
			}
			else if (replyBuffer[0] == RESLIB_COMM_ERROR_RESPONSE)
			{
				s.Close();
				return retString;
			}
			else
			{
				s.Close();
				return retString;
			}
		}

		/// <summary>
		/// Writes a text value to the named resource and returns true only when the camera replies
		/// with a zero-status write response.
		/// </summary>
		public bool ResWriteString(string resString, string data)
		{
			if (cameraIP.Length == 0) return false;

			Socket s = null;
			try
			{
				s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			}
			catch
			{
				return false;
			}

			IPAddress cameraAddr = IPAddress.Parse(cameraIP);
			IPEndPoint remoteEP = new IPEndPoint(cameraAddr, USER_PORT);

			try
			{
				s.Connect(remoteEP);
			}
			catch
			{
				s.Close();
				return false;
			}

			ASCIIEncoding ae = new ASCIIEncoding();

			int byteCount = ae.GetByteCount ( resString );
			int dataByteCount = ae.GetByteCount ( data );

			// Name "a.b" with data "hi" gives 2+3+1+2+1 = 9 bytes: header, name, zero, data,
			// trailing zero.
			Byte [] commBytes = new Byte[2+byteCount+1+dataByteCount+1];

			commBytes[0] = RESLIB_COMM_WRITE_DATA;
			commBytes[1] = RES_TEXT;


			Byte [] tmpBytes = ae.GetBytes ( resString );
			int commByteCount = 2;
			foreach ( Byte thisByte in tmpBytes )
			{
				commBytes[commByteCount++] = thisByte;
			}
			// Skipping one index leaves a zero byte between name and data.
			commByteCount++;

			Byte [] dataBytes = ae.GetBytes ( data );
			foreach ( byte thisDataByte in dataBytes )
			{
				commBytes[commByteCount++] = thisDataByte;
			}

			try
			{
				s.Send(commBytes);
			}
			catch
			{
				s.Close();
				return false;
			}

			Byte[] replyBuffer = new Byte[256];

			int bytesRead = s.Receive(replyBuffer);

			// Only the write-response code with status 0 counts as success; an error response and
			// any unexpected code both return false.
			if (replyBuffer[0] == RESLIB_COMM_WRITE_RESPONSE && replyBuffer[1] == 0)
			{
				string resName = ae.GetString(replyBuffer, 2, bytesRead-2);
			}
			else if (replyBuffer[0] == RESLIB_COMM_ERROR_RESPONSE)
			{
				s.Close();
				return false;
			}
			else
			{
				s.Close();
				return false;
			}

			s.Close();

			return true;
		}

		public bool ResWriteInt(string resString, int data)
		{
			if (cameraIP.Length == 0) return false;

			Socket s = null;
			try
			{
				s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			}
			catch
			{
				return false;
			}

			IPAddress cameraAddr = IPAddress.Parse(cameraIP);
			IPEndPoint remoteEP = new IPEndPoint(cameraAddr, USER_PORT);

			try
			{
				s.Connect(remoteEP);
			}
			catch
			{
				s.Close();
				return false;
			}

			ASCIIEncoding ae = new ASCIIEncoding();

			int byteCount = ae.GetByteCount ( resString );
			int dataByteCount = 4;

			// Unlike the text write there is no trailing zero: name "a.b" gives 2+3+1+4 = 10
			// bytes.
			Byte [] commBytes = new Byte[2+byteCount+1+dataByteCount];

			commBytes[0] = RESLIB_COMM_WRITE_DATA;
			commBytes[1] = RES_INT32;


			Byte [] tmpBytes = ae.GetBytes ( resString );
			int commByteCount = 2;
			foreach ( Byte thisByte in tmpBytes )
			{
				commBytes[commByteCount++] = thisByte;
			}
			commByteCount++;

			// The value goes high byte first: 5 goes as 0,0,0,5; 300 goes as 0,0,1,44.
			commBytes[commByteCount++] = (byte)(data >> 24);
			commBytes[commByteCount++] = (byte)(data >> 16);
			commBytes[commByteCount++] = (byte)(data >> 8);
			commBytes[commByteCount++] = (byte)data;

			try
			{
				s.Send(commBytes);
			}
			catch
			{
				s.Close();
				return false;
			}

			Byte[] replyBuffer = new Byte[256];

			int bytesRead = s.Receive(replyBuffer);

			if (replyBuffer[0] == RESLIB_COMM_WRITE_RESPONSE && replyBuffer[1] == 0)
			{
				string resName = ae.GetString(replyBuffer, 2, bytesRead-2);
			}
			else if (replyBuffer[0] == RESLIB_COMM_ERROR_RESPONSE)
			{
				s.Close();
				return false;
			}
			else
			{
				s.Close();
				return false;
			}

			s.Close();

			return true;
		}

		public bool ResSubscribe(string resString)
		{
			if (cameraIP.Length == 0) return false;

			Socket s = null;
			try
			{
				s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			}
			catch
			{
				return false;
			}

			IPAddress cameraAddr = IPAddress.Parse(cameraIP);
			IPEndPoint remoteEP = new IPEndPoint(cameraAddr, USER_PORT);

			try
			{
				s.Connect(remoteEP);
			}
			catch
			{
				s.Close();
				return false;
			}

			ASCIIEncoding ae = new ASCIIEncoding();

			int byteCount = ae.GetByteCount ( resString );

			// A 10-byte fixed header precedes the name with no terminator, so name "a.b" gives 13
			// bytes.
			Byte [] commBytes = new Byte[10+byteCount];

			commBytes[0] = RESLIB_COMM_ADD_SUBSCR;
			commBytes[1] = (byte)0;
			commBytes[2] = (byte)0;
			commBytes[3] = (byte)4;
			commBytes[4] = (byte)210;
			commBytes[5] = (byte)26;
			commBytes[6] = (byte)10;
			commBytes[7] = (byte)1;
			commBytes[8] = (byte)0;
			// The byte cast keeps only the low byte, so the length is exact only for names of at
			// most 255 bytes.
			commBytes[9] = (byte)byteCount;

			Byte [] tmpBytes = ae.GetBytes ( resString );
			int commByteCount = 10;
			foreach ( Byte thisByte in tmpBytes )
			{
				commBytes[commByteCount++] = thisByte;
			}

			try
			{
				s.Send(commBytes);
			}
			catch
			{
				s.Close();
				return false;
			}

			Byte[] replyBuffer = new Byte[256];

			int bytesRead = s.Receive(replyBuffer);

			if (replyBuffer[0] == RESLIB_COMM_ADD_SUBSCR_RESPONSE && replyBuffer[1] == 0)
			{
				string resName = ae.GetString(replyBuffer, 2, bytesRead-2);
			}
			else if (replyBuffer[0] == RESLIB_COMM_ERROR_RESPONSE)
			{
				s.Close();
				return false;
			}
			else
			{
				s.Close();
				return false;
			}

			s.Close();

			return true;
		}

		#endregion

		#region Implementation

		/// <summary>
		/// Communication codes
		/// </summary>
		const int RESLIB_COMM_WRITE_RESPONSE = 18;
		const int RESLIB_COMM_CREATE_INSTANCE = 33;
		const int RESLIB_COMM_CREATE_RESPONSE = 34;
		const int RESLIB_COMM_ERROR_RESPONSE = 255;
		const int RESLIB_COMM_WRITE_DATA = 17;
		const int RESLIB_COMM_ADD_SUBSCR = 160;
		const int RESLIB_COMM_ADD_SUBSCR_RESPONSE = 161;
        /// <summary>
        /// Every TCP command connects to this port; the UDP listener binds 6666 instead.
        /// </summary>
        const int USER_PORT = 22136;
		/// <summary>
		/// Universal camera resource data types
		/// </summary>
		const byte RES_BOOL = 1;
		const byte RES_INT32 = 2;
		const byte RES_DOUBLE = 3;
		const byte RES_TEXT = 4;
		const byte RES_ENTRY = 5;
		const byte RES_INDEX = 6;
		/// <summary>
		/// Each camera object has its own UDP listener thread
		/// </summary>
		public Thread listenThread;
		private Socket listenSocket;

		private string driveLetter;
		private string cameraName;
		private string cameraIP = "";

		/// <summary>
		/// Listen for UDP packets until major problem
		/// </summary>
		public void ListenThreadFunc()
		{
			// The address is checked once at thread start; CameraIP's setter assigns before
			// starting, so this exits only when the empty string was assigned.
			if (cameraIP.Length == 0) return;

			while (true)
			{
				try
				{
					// Each iteration creates, binds and closes a fresh socket, so the listener
					// waits for one datagram at a time.
					listenSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
				}
				catch
				{
					break;
				}

				// Binds every local address, and any datagram arriving on this port raises the
				// event, whatever its sender or contents.
				IPEndPoint endPt = new IPEndPoint(IPAddress.Any, 6666);

				try
				{
					IPAddress cameraAddr = IPAddress.Parse(cameraIP);
					byte[] replyBuffer = new byte[256];
					EndPoint senderEP = endPt;
					listenSocket.Bind(endPt);

					int bytesRead = listenSocket.ReceiveFrom(replyBuffer, 0, 
													replyBuffer.Length, SocketFlags.None, 
													ref senderEP);

                    // Handlers run on this thread, and the next receive waits until they return.
                    // A handler's exception does not end the listener.
                    try
                    {
                        if (FolderModified != null)
                            FolderModified(this, EventArgs.Empty);
                    }
                    catch
                    {
                    }

					listenSocket.Close();
				}
				catch (SocketException)
				{
					listenSocket.Close();
					// A bind or receive error, including one caused by Dispose closing the socket,
					// ends the loop and the thread for good.
					break;
				}
				catch
				{
					// Any other exception, such as an unparsable cameraIP, also ends the listener.
					listenSocket.Close();
					break;
				}
			}
		}

		#endregion

		/// <summary>
		/// Throws on null and returns true for every other string.
		/// </summary>
		public static bool IsAdapterOK(string adapter)
		{
		    if (adapter == null)
		    {
		        throw new ArgumentNullException();
		    }
		 
		    return true;
		}

		#region IDisposable Members

		/// <summary>
		/// Closing the listener socket makes a pending ReceiveFrom fail so the loop exits; errors
		/// here, such as no socket yet, are swallowed. The thread is then aborted and waited on for
		/// at most one second.
		/// </summary>
		public void Dispose()
		{
			try
			{
				listenSocket.Shutdown(SocketShutdown.Both);
				listenSocket.Close();
			}
			catch
			{
			}
			listenThread.Abort();
			listenThread.Join(1000);
		}

		#endregion
	}
}
