/*
 * Exchanges NetMessage frames over the protected mSocket without waiting on the socket, using two
 * fixed 4096-byte buffers. EncodeOutgoing serializes queued messages into the outgoing buffer, and
 * DecodeIncoming turns the complete frames in the incoming buffer into messages; neither of them
 * touches the socket. Update does the socket work: it flushes pending output, appends whatever has
 * arrived, takes a handshake frame off the head of the incoming buffer while none has been seen,
 * and reports a timeout. ConnecionEstablished must run once per connection, before the Update
 * calls, to start both timers and queue this side's handshake.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using RemoteBrain.Network.NetMessages;

namespace RemoteBrain.Network
{
    public abstract class Connection
    {
        ///////////////////////////////////////
        // Types / Declaration
        private const long mMaxTimeNoCom	= 25000; // ms

        ///////////////////////////////////////
        // static members
        private static readonly int mBufferSize = 4096;

        ///////////////////////////////////////
        // members
        protected Socket        mSocket;
        /// <summary>
        /// Set only by HandleHandshake. Cleared by Disconnect, and by Update whenever the socket is
        /// not connected.
        /// </summary>
        private bool            mHandshakeComplete;

        /// <summary>
        /// Bytes [0, mIncomingBufferPos) have been received but not yet decoded. Every consumer
        /// shifts the leftover bytes back to index 0, so a pending frame always starts at 0.
        /// </summary>
        private byte[]          mIncomingBuffer;
        private int             mIncomingBufferPos;
        /// <summary>
        /// Bytes [0, mOutgoingBufferPos) are encoded and waiting to be sent. A message larger than
        /// the free space is refused by its Encode.
        /// </summary>
        private byte[]          mOutgoingBuffer;
        private int             mOutgoingBufferPos;

        /// <summary>
        /// Times are in milliseconds taken from DateTime.UtcNow ticks. The arrival time drives the
        /// 25000 ms timeout, and the sent time drives the 12500 ms keep-alive.
        /// </summary>
        private long            mLastArrivedComTime;
        private long            mLastSentComTime;

        ///////////////////////////////////////
        // Construction / Destruction
        public Connection() : base()
        {
            mSocket             = null;
            mHandshakeComplete  = false;

            mIncomingBuffer     = new byte[mBufferSize];
            mIncomingBufferPos  = 0;
            mOutgoingBuffer     = new byte[mBufferSize];
            mOutgoingBufferPos  = 0;
        }

        ///////////////////////////////////////
        // Properties
        public bool Connected
        {
            get {
                return mSocket != null && mSocket.Connected;
            }
        }

        ///////////////////////////////////////
        // Methods
        public void ConnecionEstablished()
        {
            // Both clocks start at zero. Without this reset, Update would compute now minus 0, far
            // above 25000, and report a timeout on its first call.
            mLastArrivedComTime = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
            mLastSentComTime	= mLastArrivedComTime;
            // The handshake is only placed in the outgoing buffer; it goes out on the next
            // Update's SendData.
            SendHandshake();
        }

        public void Disconnect()
        {
            // Only a socket that still reports connected is shut down and nulled. One that no
            // longer reports connected stays assigned, although Connected already reads false for
            // it.
            if ( mSocket != null && mSocket.Connected )
            {
                try
                {
                    // The send side is shut down before Close. Errors from either call are ignored
                    // because the socket is dropped anyway.
                    mSocket.Shutdown( SocketShutdown.Send );
                    mSocket.Close();
                }
                catch ( Exception )
                {
                }
                mSocket = null;
            }
            // Cleared in every case, so a later connection must complete a new handshake.
            mHandshakeComplete = false;
        }

        public bool Update()
        {
            if ( Connected == true )
            {
                // Output goes before input. Either step may call Disconnect, and the steps after
                // it in this call still run.
                SendData();

                ReciveData();

                // Until a handshake arrives, each call tries to take one off the head of the
                // incoming buffer. Other frames queued before it block completion.
                if ( mHandshakeComplete == false )
                {
                    HandleHandshake();
                }

                long currentTime	= DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
                // Example: last arrival at 1000 ms and now 26001 ms gives 25001, which is over the
                // limit, so the call returns false. Any received bytes reset the clock,
                // keep-alives included.
                if ( currentTime - mLastArrivedComTime > mMaxTimeNoCom )
                {
                    return false;
                }
            }
            else
            {
                // A socket that is not connected still returns true; false only signals the
                // no-arrival timeout.
                mHandshakeComplete = false;
            }

            return true;
        }

        public bool DecodeIncoming( List<NetMessage> incomingMessages )
        {
            // Returns early when fewer than 4 bytes are buffered. DecodeMessage itself needs at
            // least 8 bytes.
            if ( mIncomingBufferPos < NetMessage.BaseSize )
            {
                return true;
            }

            int bufferPos = 0;
            // Example: 30 buffered bytes made of a 20-byte frame and part of another. The first
            // decode moves bufferPos to 20, the second returns null, and the loop stops.
            while ( bufferPos < mIncomingBufferPos )
            {
                NetMessage message = NetMessage.DecodeMessage( mIncomingBuffer, ref bufferPos, mIncomingBufferPos - bufferPos );
                if ( message == null )
                {
                    break;
                }

                // Keep-alives are dropped here; receiving them already refreshed
                // mLastArrivedComTime in ReciveData.
                if( message.GetType() != typeof( NetKeepAliveMessage ) )
                {
                    incomingMessages.Add( message );
                }
            }

            // Continuing the example: the 10 leftover bytes move to index 0 and mIncomingBufferPos
            // becomes 10, ready for the rest of the frame.
            if( mIncomingBufferPos > bufferPos )
            {
                Buffer.BlockCopy( mIncomingBuffer, bufferPos, mIncomingBuffer, 0, mIncomingBufferPos - bufferPos );
                mIncomingBufferPos -= bufferPos;
            }
            else
            {
                mIncomingBufferPos = 0;
            }

            return true;
        }

        public bool EncodeOutgoing( List<NetMessage> outgoingMessages )
        {
            // A keep-alive is added only when the caller has nothing to send and nothing has gone
            // out for over 12500 ms, half of mMaxTimeNoCom.
            if ( outgoingMessages.Count == 0 )
            {
                long currentTime	= DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
                if ( currentTime - mLastSentComTime > 12500 )
                {
                    outgoingMessages.Add( new NetKeepAliveMessage() );
                }
            }

            if ( outgoingMessages.Count <= 0 )
            {
                return true;
            }

            // Messages are encoded in list order and stop at the first one that does not fit. It
            // and every later message stay in the list, in order, for a later call.
            while( outgoingMessages.Count > 0 )
            {
                NetMessage message = outgoingMessages[0];
                if ( message.Encode( mOutgoingBuffer, ref mOutgoingBufferPos ) == false )
                {
                    break;
                }
                outgoingMessages.RemoveAt( 0 );
            }

            return true;
        }

        private void SendHandshake()
        {
            // Version 1.0, encoded straight into the outgoing buffer.
            NetMessage handshakeMessage = new NetHandshakeMessage( 1, 0 );
            handshakeMessage.Encode( mOutgoingBuffer, ref mOutgoingBufferPos );
        }

        private void HandleHandshake()
        {
            int bufferPos = 0;
            // Only the frame at index 0 is examined, and only its type is checked, not its version
            // numbers. An incomplete or other frame leaves the buffer and the flag untouched.
            NetMessage message = NetMessage.DecodeMessage( mIncomingBuffer, ref bufferPos, mIncomingBufferPos - bufferPos );
            if ( message == null || message.GetType() != typeof( NetHandshakeMessage ) )
            {
                return;
            }

            mHandshakeComplete = true;

            // Removes the handshake bytes so that DecodeIncoming starts at the next frame.
            if ( mIncomingBufferPos > bufferPos )
            {
                Buffer.BlockCopy( mIncomingBuffer, bufferPos, mIncomingBuffer, 0, mIncomingBufferPos - bufferPos );
                mIncomingBufferPos -= bufferPos;
            }
            else
            {
                mIncomingBufferPos = 0;
            }
        }

        private bool SendData()
        {
            int size = 0;

            if ( mOutgoingBufferPos > 0 )
            {
                try
                {
                    // Poll with a 0 µs timeout returns at once. If the socket is not writable, the
                    // bytes wait for a later Update.
                    if(mSocket.Poll(0, SelectMode.SelectWrite) == true )
                    {
                        int sentSize = mSocket.Send( mOutgoingBuffer, mOutgoingBufferPos, 0 );
                        if ( sentSize > 0 )
						{
                            mLastSentComTime = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;

                            // Partial send example: 100 bytes pending and 60 sent moves the last
                            // 40 to the front and sets mOutgoingBufferPos to 40.
                            if (mOutgoingBufferPos > sentSize )
                            {
                                Buffer.BlockCopy( mOutgoingBuffer, sentSize, mOutgoingBuffer, 0, mOutgoingBufferPos - sentSize );
                                mOutgoingBufferPos -= sentSize;
                            }
                            else
                            {
                                mOutgoingBufferPos = 0;
                            }
                        }
                    }
                }
                catch ( ArgumentNullException )
                {
					Disconnect();
                }
                catch ( SocketException )
                {
					Disconnect();
                }
                catch ( Exception )
                {
					Disconnect();
                }
            }

            return size > 0;
        }

        private bool ReciveData()
        {
            int size = -1;
            try
            {
                // A readable socket that yields 0 bytes means the peer closed the connection,
                // which is handled by the else branch below.
                if(mSocket.Poll(0, SelectMode.SelectRead) == true )
                {
                    // Appends after the pending bytes, reading at most the buffer's remaining free
                    // space.
                    size = mSocket.Receive( mIncomingBuffer, mIncomingBufferPos, mIncomingBuffer.Length - mIncomingBufferPos, 0 );
                    if( size > 0 )
                    {
                        mIncomingBufferPos += size;

                        mLastArrivedComTime = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
                    }
                    else
                    {
						UnityEngine.Debug.Log( "<RemoteBrain> Connection closed by the server" );
						Disconnect();
                    }
                }
                else
                {
                    size = 0;
                }
            }
            catch ( SocketException )
            {
                Disconnect();
            }
            catch ( ArgumentNullException )
            {
            }
            catch ( ObjectDisposedException )
            {
				Disconnect();
            }
            catch ( Exception )
            {
            }

            // True only when bytes arrived in this call.
            return size > 0;
        }
    }
}
