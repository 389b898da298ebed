// Stand-in for the network IR camera that TeldaVoera talks to. Started as
//   mono Camera.exe FOLDER SAMPLE
// FOLDER is the camera's image folder (what the PC sees as the camera drive, camera path "28.0/images"),
// SAMPLE an IR image that a 'store an image' command copies into FOLDER as IR_nnnn.<ext>.
// On start it enters itself in the camera map (HKCU ...\TeldaVo Connect\Map\Camera: "Z:" = FOLDER,
// "CAMIP" = 127.0.0.1), as the connection software does for a connected camera. It answers the resource
// protocol on 127.0.0.1:22136, one frame per connection: 33 create instance (class "appl.fileWatch"),
// 17 write data (instance ".path", ".periodTime", and ".image.file.autostore"), 160 add subscription
// (instance ".updated"); replies are the code plus one and status 0, or 255 and 1 on error. Every
// periodTime seconds a file watch compares its folder with the last look and, when it changed, sends a
// UDP notice to the subscriber (the TCP peer's address, the port named in the subscription).
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Win32;

namespace VALVOBEX.QuickView
{
	class Camera
	{
		const string IMAGES = "28.0/images";
		const int USER_PORT = 22136;

		class FileWatch
		{
			public string Folder;
			public int Period = 5;
			public IPEndPoint Subscriber;
			public string Look = "";
			public DateTime Next = DateTime.MinValue;
		}

		static string folder;
		static string sample;
		static Hashtable watches = new Hashtable();
		static ASCIIEncoding ae = new ASCIIEncoding();
		static Timer timer;

		static int Main(string[] args)
		{
			if (args.Length != 2 || !Directory.Exists(args[0]) || !File.Exists(args[1]))
			{
				Console.Error.WriteLine("usage: Camera.exe FOLDER SAMPLE");
				return 1;
			}
			folder = Path.GetFullPath(args[0]);
			sample = args[1];

			RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\VALVOBEX Systems\TeldaVo Connect\Map\Camera");
			key.SetValue("Z:", folder);
			key.SetValue("CAMIP", "127.0.0.1");
			key.Close();

			timer = new Timer(new TimerCallback(Watch), null, 1000, 1000);

			TcpListener listener = new TcpListener(IPAddress.Loopback, USER_PORT);
			listener.Start();
			Console.WriteLine("Camera on 127.0.0.1:" + USER_PORT + ", folder " + folder);
			while (true)
			{
				Socket s = listener.AcceptSocket();
				try
				{
					byte[] frame = new byte[512];
					int n = s.Receive(frame);
					byte[] reply = Answer(frame, n, ((IPEndPoint)s.RemoteEndPoint).Address);
					s.Send(reply);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine(e.Message);
				}
				s.Close();
			}
		}

		static byte[] Answer(byte[] b, int n, IPAddress peer)
		{
			lock (watches)
			{
				if (b[0] == 33 && n > 1)
				{
					string cls = ae.GetString(b, 1, n - 1).TrimEnd('\0');
					if (cls == "appl.fileWatch")
					{
						string name = cls + "." + (watches.Count + 1);
						watches[name] = new FileWatch();
						byte[] reply = new byte[3 + name.Length + 1];
						reply[0] = 34;
						reply[2] = (byte)name.Length;
						ae.GetBytes(name, 0, name.Length, reply, 3);
						Console.WriteLine("created " + name);
						return reply;
					}
				}
				else if (b[0] == 17 && n > 3)
				{
					int end = Array.IndexOf(b, (byte)0, 2);
					if (end > 2 && end < n && Write(ae.GetString(b, 2, end - 2), b[1], b, end + 1, n - end - 1))
						return new byte[] {18, 0};
				}
				else if (b[0] == 160 && n > 10 && n >= 10 + b[9])
				{
					string res = ae.GetString(b, 10, b[9]);
					FileWatch watch = Instance(res, ".updated");
					if (watch != null)
					{
						watch.Subscriber = new IPEndPoint(peer, b[5] << 8 | b[6]);
						Console.WriteLine("subscribed " + res + " to " + watch.Subscriber);
						return new byte[] {161, 0};
					}
				}
				return new byte[] {255, 1};
			}
		}

		static bool Write(string res, byte type, byte[] b, int at, int count)
		{
			Console.WriteLine("write " + res);
			if (res == ".image.file.autostore" && type == 1 && count >= 1)
			{
				if (b[at] != 0)
					StoreAnImage();
				return true;
			}
			FileWatch watch = Instance(res, ".path");
			if (watch != null && type == 4)
			{
				string path = ae.GetString(b, at, count).TrimEnd('\0');
				if (!path.StartsWith(IMAGES)) return false;
				string dir = Path.Combine(folder, path.Substring(IMAGES.Length).TrimStart('/'));
				if (!Directory.Exists(dir)) return false;
				watch.Folder = dir;
				watch.Look = Look(dir);
				return true;
			}
			watch = Instance(res, ".periodTime");
			if (watch != null && type == 2 && count >= 4)
			{
				watch.Period = Math.Max(1, b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]);
				return true;
			}
			return false;
		}

		static FileWatch Instance(string res, string item)
		{
			if (!res.EndsWith(item)) return null;
			return watches[res.Substring(0, res.Length - item.Length)] as FileWatch;
		}

		static void StoreAnImage()
		{
			string ext = Path.GetExtension(sample);
			int i = 1;
			while (File.Exists(Path.Combine(folder, string.Format("IR_{0:0000}{1}", i, ext))))
				i++;
			string file = Path.Combine(folder, string.Format("IR_{0:0000}{1}", i, ext));
			File.Copy(sample, file);
			Console.WriteLine("stored " + file);
		}

		static string Look(string dir)
		{
			StringBuilder sb = new StringBuilder();
			foreach (string entry in Directory.GetFileSystemEntries(dir))
				sb.Append(entry).Append(File.GetLastWriteTimeUtc(entry).Ticks).Append(File.Exists(entry) ? new FileInfo(entry).Length : 0).Append('\n');
			return sb.ToString();
		}

		static void Watch(object state)
		{
			lock (watches)
			{
				foreach (DictionaryEntry e in watches)
				{
					FileWatch watch = (FileWatch)e.Value;
					if (watch.Folder == null || watch.Subscriber == null || DateTime.Now < watch.Next) continue;
					watch.Next = DateTime.Now.AddSeconds(watch.Period);
					try
					{
						string look = Directory.Exists(watch.Folder) ? Look(watch.Folder) : "";
						if (look == watch.Look) continue;
						watch.Look = look;
						UdpClient udp = new UdpClient();
						byte[] notice = ae.GetBytes(e.Key + ".updated");
						udp.Send(notice, notice.Length, watch.Subscriber);
						udp.Close();
						Console.WriteLine("notice to " + watch.Subscriber);
					}
					catch (Exception ex)
					{
						Console.Error.WriteLine(ex.Message);
					}
				}
			}
		}
	}
}
