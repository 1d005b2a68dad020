using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using RemoteBrain.Network;
using RemoteBrain;
using System.Net.NetworkInformation;

namespace RemoteBrain
{
	public class ServerConnection : Connection
	{
		int mPort; 
		public Socket mListenSocket;
		public ServerConnection() : base()
		{
		}
		
		public void Listen(int port)
		{
			// Stored before any early return so UpdateListner can retry Listen with the same port.
			mPort = port;
			IPHostEntry hostInfo;
			IPAddress ipAddress = null;
			try{
				// Takes the first IPv4 address the host name resolves to; a failed lookup leaves
				// ipAddress null and falls back to the interface scan.
				hostInfo = Dns.GetHostEntry(Dns.GetHostName());
				foreach(IPAddress address in hostInfo.AddressList)
				{
					if(address.AddressFamily == AddressFamily.InterNetwork)
					{
						ipAddress = address;
						break;
					}
				}
			}catch(Exception e){}

			if(ipAddress == null)
			{
				ipAddress = GetHostIP();		
				// With no IPv4 address, mListenSocket stays null, so each UpdateListner call tries
				// Listen again.
				if(ipAddress == null)
					return;			
			}
						
			IPEndPoint localEndPoint = new IPEndPoint(ipAddress, port);
			mListenSocket = new Socket(AddressFamily.InterNetwork, 
				SocketType.Stream, ProtocolType.Tcp );
			
			try
			{
				mListenSocket.Bind(localEndPoint);
				// Backlog of one pending connection.
				mListenSocket.Listen(1);
				Debug.Log( "<RemoteBrain> Listening on: " + ipAddress.ToString());
			}
			catch(Exception e)
			{
			}
		}
		
		/// <summary>
		/// Meant to be called repeatedly without blocking: the zero-timeout poll reports a pending
		/// connection, and one is accepted only while no connected socket is held.
		/// </summary>
		public void UpdateListner()
		{
			if(mListenSocket == null)
			{
				Listen (mPort);
				return;
			}
			
			if(mSocket == null || !mSocket.Connected)
			{
				if(mListenSocket.Poll(0, SelectMode.SelectRead))
				{
					mSocket = mListenSocket.Accept();
					if(mSocket!=null)
					{
						Debug.Log("<RemoteBrain> connected to: " + mSocket.RemoteEndPoint.ToString());
						ConnecionEstablished();
					}
				}
			}
		}
		public bool Update()
		{
			if(!base.Update())
				return false;
			return true;
		}
		
		/// <summary>
		/// Returns the first IPv4 unicast address on a wireless or Ethernet interface, or null.
		/// </summary>
		IPAddress GetHostIP()
		{
			foreach(NetworkInterface item in NetworkInterface.GetAllNetworkInterfaces())
			{
				if(item.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 ||
				   item.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
				{
					foreach(UnicastIPAddressInformation ip in item.GetIPProperties().UnicastAddresses)
					{
						if(ip.Address.AddressFamily == AddressFamily.InterNetwork)
						{
							return ip.Address;
						}
					}
				}
			}
			return null;
		}
	}
}
