/*
 * Two message ids: CongratsOnSubscribe (0) and CannotConnectToServerToFetchTime (1).
 */
namespace VelmeRel
{
    public enum Messages
    {
        CongratsOnSubscribe,
        CannotConnectToServerToFetchTime
    }
}
