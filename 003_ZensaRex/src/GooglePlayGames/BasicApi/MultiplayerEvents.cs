/*
 * Declares a delegate that maps a byte buffer to a byte buffer, with a bool named encrypt.
 */
using GooglePlayGames.OurUtils;

namespace GooglePlayGames.BasicApi
{
    public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
