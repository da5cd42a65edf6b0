/*
 * Carries a GeneralSignalPlus signal together with an optional payload object.
 */
namespace PenmapStart
{
    public class GeneralSignalPlusEventArgs
    {
        public GeneralSignalPlus Signal;
        public object data;
        public GeneralSignalPlusEventArgs(GeneralSignalPlus signal, object thedata)
        {
            Signal = signal;
            // When thedata is null, data keeps its default value of null.
            if (thedata != null)
            {
                data = thedata;
            }
        }
    }
}
