namespace penmapcore.net
{
    public static partial class global
    {
        /// <summary>
        /// The map view of the main window's intaface.
        /// </summary>
        public static transform t = new transform();
    }
}
