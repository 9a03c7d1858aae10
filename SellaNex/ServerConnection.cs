namespace SellaNex
{
    /// <summary>
    /// Created by Main and never read: nothing says what it holds, so it holds nothing.
    /// </summary>
    public class ServerConnection
    {
    }
}
