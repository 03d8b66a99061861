// The host example: it does Unity's part for the game (filled in with the game scene).
static class Program
{
    static void Main(string[] args)
    {
    }
}
