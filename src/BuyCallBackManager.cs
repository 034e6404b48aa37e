namespace AssemblyCSharp
{
    public static class BuyCallBackManager
    {
        /// <summary>
        /// False at launch: the first Android title visit skips the music and sets it.
        /// </summary>
        public static bool isMusic = false;
    }
}
