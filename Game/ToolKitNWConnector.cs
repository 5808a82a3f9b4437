/*
 * Manages one TCP client connection for a session subclass. ConnectToServer blocks while up to
 * three asynchronous connect attempts run. The Connected callback only sets flags; the owner's
 * per-frame Update then runs OnConnected once, keeps one BeginReceive outstanding through
 * ReceiveFlag, and calls the ProcessRecvedMessage hook that parses mb_vRecvBuffer. Receive
 * callbacks append to that buffer from the socket's callback thread. CloseSocket records a
 * disconnect flag that the next Update passes to ProcessDisconnectFlag and then clears.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using UnityEngine;


public class ToolKitNWConnector 
{
	/// <summary>
	/// True when no receive is pending; _startReceive clears it, and _endReceive or CloseSocket
	/// sets it again.
	/// </summary>
	protected bool ReceiveFlag = true;
	Socket mb_vClientSocket;
	protected ToolKitNWRecvBuffer mb_vRecvBuffer;
	protected GamePBSerializer mb_vPBSerializer;
	protected List<ToolKitNWHelper.Ping> mb_vPingList = null;
	
	string mb_vIP;
	int mb_iPort;
	
	public bool mb_bConnected;
	public bool mb_bWaitConnect;
	public ToolKitNWHelper.DisconnectFlagType mb_eDisconnectFlag;
	public float mb_fStartWaitConnect;
	protected float mb_fLastRecvPkgTime;
	
	protected bool mb_bFirstConnect;

	/// <summary>
	/// Size of one socket read; the receive buffer holds five of these, 327675 bytes.
	/// </summary>
	protected static int mb_iBuffSize = 65535;
	protected byte[] mb_cReadData = new byte[mb_iBuffSize];
	
	protected uint mb_uiSeq = 0;
	protected ToolKitNWHelper.NetSessionType mb_eSessionType;

	public virtual void Init()
	{
		mb_vRecvBuffer = new ToolKitNWRecvBuffer();
		mb_vRecvBuffer.Init(mb_iBuffSize * 5);
		
		mb_bConnected = false;
		mb_bWaitConnect = false;
		mb_fStartWaitConnect = 0.0f;
		
		mb_vPBSerializer = new GamePBSerializer();

		mb_vPingList = new List<ToolKitNWHelper.Ping>();
	}
	
	public virtual void ConnectToServer(string IP ,int Port )
	{
		if(mb_bConnected)
		{
			return;
		}
		
		// A pending attempt younger than 5 seconds blocks a new one; an older one is closed first.
		if(mb_bWaitConnect)
		{
			if(UnityEngine.Time.time < mb_fStartWaitConnect + 5.0f)
			{
				return;
			}
			else
			{				
				CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_CONNECT_ERROR);
			}
		}
		
		mb_bWaitConnect = true;
		mb_fStartWaitConnect = UnityEngine.Time.time;
		
		mb_vIP = IP;
		mb_iPort = Port;
		
		int iRetryCount = 3;
		
		// Three attempts: the post-decrement leaves iRetryCount at -1 only when all three fail,
		// since a successful break leaves it at 0 or more. Exceptions end an attempt silently.
		while(iRetryCount-- > 0)
		{
			try
	        {
				string IPStr = string.Empty;
				string ipV6Str = string.Empty;
				AddressFamily family = AddressFamily.InterNetwork;
				Ipv6Assist.getIPType(mb_vIP, mb_iPort.ToString(), out IPStr, out family);
	            
				if (!string.IsNullOrEmpty(IPStr))
				{
					ipV6Str = IPStr;
				}
				
	        	mb_vClientSocket = new Socket(family, SocketType.Stream, ProtocolType.Tcp);

	            mb_vClientSocket.SendBufferSize = 65535;
                mb_vClientSocket.ReceiveBufferSize = 65535;

	            IPAddress ipAddress = IPAddress.Parse(ipV6Str);

	            IPEndPoint remoteEP = new IPEndPoint(ipAddress, mb_iPort);

	            IAsyncResult Connect_iar = mb_vClientSocket.BeginConnect(remoteEP,
	                                                       new AsyncCallback(Connected), mb_vClientSocket);

				// Blocks the calling thread up to NW_SESSION_CONNECT_TIME_OUT seconds per attempt.
				bool IsConnectSuccessed = Connect_iar.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(ToolKitNWHelper.NW_SESSION_CONNECT_TIME_OUT));

				if (IsConnectSuccessed && mb_vClientSocket.Connected)
				{
					break;
				}

				Debug.LogError("Connect" + mb_vIP + "  failed");
				CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_CONNECT_ERROR);
				
			}
			catch(Exception)
			{
			}			
		}

		if (iRetryCount < 0)
		{
			Debug.LogError(string.Format("Client unable to connect. Retry!!!!  "));
		}
	}
	/// <summary>
	/// Runs on the socket's callback thread, so it only sets flags; OnConnected is deferred to
	/// Update through mb_bFirstConnect. If EndConnect fails, the flags stay unchanged.
	/// </summary>
	protected virtual void Connected(IAsyncResult iar)
	{
		try
		{
			mb_vClientSocket.EndConnect(iar);
		}
		catch (Exception e1)
		{
			Debug.LogError ("EndConnect error msg:" + e1.Message);
			return;
		}

		mb_bConnected = true;
		mb_bWaitConnect = false;
		ReceiveFlag = true;
		mb_eDisconnectFlag = ToolKitNWHelper.DisconnectFlagType.DFT_NONE;
		mb_bFirstConnect = true;
	}
		
	protected virtual void OnConnected()
	{
		mb_fLastRecvPkgTime = UnityEngine.Time.time;
		ToolKitNWHelper.Instance.NotifyServer(mb_eSessionType);
	}

	protected virtual void ProcessDisconnectFlag(ToolKitNWHelper.DisconnectFlagType eDisconnectFlag)
	{
	}
	/// <summary>
	/// Sends synchronously. After an exception Result is still 0, so CloseSocket runs twice and the
	/// flag left is DFT_SEND_SIZE_ERROR.
	/// </summary>
	public void Send(byte[] bytes,int length)
	{
		if (!mb_bConnected)
		{
			return;
		}
		
		int Result = 0;

		try
	    {
			Result = mb_vClientSocket.Send(bytes, length, SocketFlags.None);
	    }
		catch(Exception)
		{
			Debug.LogError("Socket Error,Disconnect");
			CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_SEND_ERROR);
		}	
		
		if( Result <= 0 )
		{
			CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_SEND_SIZE_ERROR);
		}
	
    }
	
	void _sendData(IAsyncResult iar)
	{
	}

	public virtual void Update()
	{
		// The flag is handled before the connected check, so a disconnect is reported even though
		// the socket is already closed.
		if (mb_eDisconnectFlag != ToolKitNWHelper.DisconnectFlagType.DFT_NONE)
		{
			ProcessDisconnectFlag(mb_eDisconnectFlag);
			mb_eDisconnectFlag = ToolKitNWHelper.DisconnectFlagType.DFT_NONE;		
		}
		
		if (!mb_bConnected)
		{
			return;
		}
		
		if (mb_bFirstConnect)
		{
			OnConnected();
			mb_bFirstConnect = false;
		}
		
		_startReceive();

		ProcessRecvedMessage();
	}

	void _startReceive()
	{
        if (ReceiveFlag)
		{
			try
			{
				ReceiveFlag = false;

				mb_vClientSocket.BeginReceive(mb_cReadData, 
	                0, mb_cReadData.Length, 0, 
	                new AsyncCallback(_endReceive), mb_vClientSocket);
			}
			catch(Exception)
			{
				CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_START_RECV_ERROR);
			}
		}
	}
	
	void _endReceive(IAsyncResult iar)
	{
		try
		{			
            Socket client = (Socket)iar.AsyncState;
            // A receive still pending on a socket that a reconnect has replaced must not close the new one.
            if (client != mb_vClientSocket) return;

	        int bytesRead = client.EndReceive(iar);

			if( bytesRead > 0 )
			{
				mb_vRecvBuffer.AppendData(ref mb_cReadData,bytesRead);
			}
			
            // A read of 0 bytes means the peer closed the connection.
            if( bytesRead == 0 )
			{
				CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_END_RECV_ERROR);
			}

            ReceiveFlag = true;
        }
		catch(Exception)
		{
			CloseSocket(ToolKitNWHelper.DisconnectFlagType.DFT_END_RECV_ERROR);
		}
    }

	protected virtual void ProcessRecvedMessage()
	{
	}

	void _receiveData(IAsyncResult iar)
	{
	}

	/// <summary>
	/// Keeps the closed socket reference; mb_uiSeq restarts at 0, and the flag waits for the next
	/// Update.
	/// </summary>
	public virtual void CloseSocket(ToolKitNWHelper.DisconnectFlagType eDisconnectFlag)
	{
		mb_bConnected = false;
		mb_bWaitConnect = false;
		ReceiveFlag = true;
		mb_bFirstConnect = false;
		mb_eDisconnectFlag = eDisconnectFlag;
		mb_uiSeq = 0;
        if (mb_vClientSocket != null)
        {
            mb_vClientSocket.Close();
        }
	}
}
