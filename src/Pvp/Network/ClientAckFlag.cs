// Answer flag of the free-race "play again" event (193): OK when both groups play again.
public enum ClientAckFlag
{
    OK = 0,
}
