/*
 * Checks the byte form of messages: a struct with a fixed byte array and a 64-bit field keeps each
 * field through DataParse, and Des3.DataNewProEncrypt run twice with one key gives back its input.
 */
using System.Text;
using Xunit;

namespace Game.Tests
{
    public class PacketTests
    {
        [Fact]
        public void StructGoesToBytesAndBackWithItsFixedArray()
        {
            CMD_PROP_S_PROP prop = new CMD_PROP_S_PROP(0);
            prop.dwUserID = 1001;
            prop.nPropID = -7;
            Encoding.UTF8.GetBytes("hammer").CopyTo(prop.szPropName, 0);
            prop.tmInvalid = 1234567890123L;
            prop.byPropType = 2;
            prop.iPropSex = 1;

            byte[] bytes = DataParse.StructToBytes(prop);
            // The bytes must match the length DataParse reports for the struct.
            Assert.Equal(DataParse.GetStructLength<CMD_PROP_S_PROP>(), bytes.Length);

            CMD_PROP_S_PROP back = DataParse.BytesToStruct<CMD_PROP_S_PROP>(bytes);
            Assert.Equal(1001, back.dwUserID);
            Assert.Equal(-7, back.nPropID);
            Assert.Equal(prop.szPropName, back.szPropName);
            // 1234567890123 needs more than 32 bits, so this checks the full 64-bit field.
            Assert.Equal(1234567890123L, back.tmInvalid);
            Assert.Equal(2, back.byPropType);
            Assert.Equal(1, back.iPropSex);
        }

        [Fact]
        public void ObfuscationRunTwiceGivesBackItsInput()
        {
            byte[] key = Encoding.UTF8.GetBytes("key text");
            byte[] input = Encoding.UTF8.GetBytes("a message of the game");
            byte[] data = (byte[])input.Clone();

            // The call changes data in place through ref; the first run must alter it and the
            // second restore it.
            Assert.True(Des3.DataNewProEncrypt(ref data, key, key.Length));
            Assert.NotEqual(input, data);
            Assert.True(Des3.DataNewProEncrypt(ref data, key, key.Length));
            Assert.Equal(input, data);
        }
    }
}
