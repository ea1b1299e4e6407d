/*
 * Socket main and sub command ids used by this game.
 */
namespace _202
{
    public enum SOCKETCMD
    {
        WSocketMain = 2000180,
    }

    public enum SOCKETSUBCMD
    {
        WClientSubHITFISH = 1004,
        GB_MPHITFISH = 1021,
    }
}
