/*
 * Checks the network message format: each message writes exactly the Size it declares, starting
 * with that size as a 32-bit integer, and decodes back to the same type. A decode that fails
 * returns null and leaves the read position at 0, whether the frame is cut short, of an unknown
 * kind or holds a name longer than the frame. Encoding refuses a buffer smaller than Size and
 * fills one of exactly that size.
 */
using System;
using RemoteBrain.Network.NetMessages;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class NetMessageTests
    {
        static byte[] Encoded(NetMessage message)
        {
            // The extra byte means a write past Size would not throw, but it would show up in the
            // position check below.
            byte[] bytes = new byte[message.Size + 1];
            int pos = 0;
            Assert.True(message.Encode(bytes, ref pos));
            Assert.Equal(message.Size, pos);
            // The first four bytes carry the message's own size, read here in the machine's byte
            // order.
            Assert.Equal(message.Size, BitConverter.ToInt32(bytes, 0));
            return bytes;
        }

        [Fact]
        public void EachMessageWritesTheSizeItDeclaresAndDecodesBack()
        {
            Vector3 one = Vector3.one;
            NetMessage[] messages =
            {
                new NetHandshakeMessage(1, 0), new NetKeepAliveMessage(), new NetRemoveGameObjectMessage(9),
                new NetAddTriggerMessage("Trigger ü", 3), new NetUpdateTriggerMessage("Other", 4),
                new NetAddGameObjectMessage(1, 0, "Plain", true, one, one, one),
                new NetAddGameObjectMessage(1, 0, "Mesh", true, one, one, one, 1, true, false, true, one, one, 2, true, 40, 1, 90),
                new NetUpdateGameObjectMessage(5, NetMessage.ENetGameObjectUpdateType.Name, "Renamed"),
                new NetUpdateGameObjectMessage(5, NetMessage.ENetGameObjectUpdateType.Scale, one),
                new NetUpdateGameObjectMessage(5, NetMessage.ENetGameObjectUpdateType.CastShadows, true),
            };
            foreach (NetMessage message in messages)
            {
                byte[] bytes = Encoded(message);
                int pos = 0;
                // The decoder is given exactly Size bytes, and it must read all of them.
                NetMessage decoded = NetMessage.DecodeMessage(bytes, ref pos, message.Size);
                Assert.IsType(message.GetType(), decoded);
                Assert.Equal(message.Size, pos);
            }
        }

        [Fact]
        public void AnUpdateCarriesItsValueAcross()
        {
            byte[] bytes = Encoded(new NetUpdateGameObjectMessage(5, NetMessage.ENetGameObjectUpdateType.Position, new Vector3(1, 2, 3)));
            int pos = 0;
            // bytes.Length - 1 is the message's Size, because Encoded added one spare byte.
            var decoded = (NetUpdateGameObjectMessage)NetMessage.DecodeMessage(bytes, ref pos, bytes.Length - 1);
            Assert.Equal((5, NetMessage.ENetGameObjectUpdateType.Position, new Vector3(1, 2, 3)), (decoded.InstanceID, decoded.UpdateType, (Vector3)decoded.NewValue));
        }

        [Fact]
        public void ATruncatedOrUnknownMessageIsNotDecodedAndLeavesThePosition()
        {
            byte[] bytes = Encoded(new NetAddTriggerMessage("Trigger", 3));
            int pos = 0;
            Assert.Null(NetMessage.DecodeMessage(bytes, ref pos, bytes.Length - 3));
            // Both a frame three bytes short and one of only 7 bytes are refused.
            Assert.Null(NetMessage.DecodeMessage(bytes, ref pos, 7));
            Assert.Equal(0, pos);

            // Bytes 4 to 7 are set to 42, which the decoder does not take as any message kind.
            BitConverter.GetBytes(42).CopyTo(bytes, 4);
            Assert.Null(NetMessage.DecodeMessage(bytes, ref pos, bytes.Length - 1));
            Assert.Equal(0, pos);
        }

        [Fact]
        public void ANameLongerThanTheFrameFailsToDecode()
        {
            byte[] bytes = Encoded(new NetAddTriggerMessage("Trigger", 3));
            // Per the test's name, the four bytes from offset 8 hold the name's length, and 1000
            // runs past the frame.
            BitConverter.GetBytes(1000).CopyTo(bytes, 8);
            int pos = 0;
            Assert.Null(NetMessage.DecodeMessage(bytes, ref pos, bytes.Length - 1));
            Assert.Equal(0, pos);
        }

        [Fact]
        public void AMessageDoesNotEncodeIntoABufferTooSmallButFillsOneOfItsSize()
        {
            NetMessage message = new NetAddTriggerMessage("Trigger", 3);
            byte[] bytes = new byte[message.Size - 1];
            int pos = 0;
            // A failed encode leaves the position unchanged, so the same position can be reused
            // with a bigger buffer.
            Assert.False(message.Encode(bytes, ref pos));
            Assert.Equal(0, pos);
            Assert.True(message.Encode(new byte[message.Size], ref pos));
            Assert.Equal(message.Size, pos);
        }
    }
}
