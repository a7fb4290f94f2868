// Stand-in for the game's hidden string table: each number gets one stable, opaque name. It
// decodes nothing.
public static class A
{
    public static class j
    {
        public static string wg(int n)
        {
            return "#" + n;
        }
    }
}
