/*
 * Maps seven fixed data file names to a new stream over the matching byte array in Resources, and
 * returns null for any other name.
 */
namespace EVNODOR.DataSet
{
    using System.IO;

    public class DataSet
    {
        /// <summary>
        /// Each call returns a fresh MemoryStream with its own position, so callers own and should
        /// dispose it.
        /// </summary>
        public static Stream GetStream(string fileName)
        {
            // Ordinal comparison is case-sensitive and uses the whole name, so "bolt.dat", a
            // path-prefixed name or null all return null.
            if (string.Compare(fileName, "Bolt.dat", System.StringComparison.Ordinal) is 0)
                return new MemoryStream(Resources.Bolt);
            else if (string.Compare(fileName, "EVNODOR.dat", System.StringComparison.Ordinal) is 0)
                return new MemoryStream(Resources.EVNODOR);
            else if (string.Compare(fileName, "HSCB.dat", System.StringComparison.Ordinal) is 0)
                return new MemoryStream(Resources.HSCB);
            else if (string.Compare(fileName, "HSCC.dat", System.StringComparison.Ordinal) is 0)
                return new MemoryStream(Resources.HSCC);
            else if (string.Compare(fileName, "Muffen.dat", System.StringComparison.Ordinal) is 0)
                return new MemoryStream(Resources.Muffen);
            else if (string.Compare(fileName, "DSTV.dat", System.StringComparison.Ordinal) is 0)
                return new MemoryStream(Resources.DSTV);
            else if (string.Compare(fileName, "Profil.dat", System.StringComparison.Ordinal) is 0)
                return new MemoryStream(Resources.Profil);
            else return null;
        }
    }
}
