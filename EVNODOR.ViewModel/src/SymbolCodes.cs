/*
 * Static string fields holding HTML character references: numeric ones for Greek letters and math
 * and typographic signs, named ones for markup-reserved characters. Callers can write these
 * symbols into markup by field name.
 */
namespace EVNODOR.ViewModel
{
    public static class SymbolCodes
    {
        /// <summary>
        /// Values are reference text, not the characters themselves; they become symbols only where
        /// a markup parser reads them.
        /// </summary>
        public static string aplha = "&#945;";
        public static string beta = "&#946;";
        public static string gamma = "	&#947;";
        public static string delta = "&#948;";
        public static string epsilon = "&#949;";
        public static string mu = "&#956;";
        public static string nu = "&#957;";
        public static string theta = "&#952;";
        public static string kappa = "&#954;";
        public static string rho = "&#961;";
        public static string tau = "&#964;";
        public static string sigma = "&#963;";
        public static string psi = "&#968;";
        public static string pi = "&#960;";
        public static string LessThanEqual = "&#8804;";
        public static string GreaterThanEqual = "&#8805;";
        public static string GreaterThan = "&gt;";
        public static string LessThan = "&lt;";
        public static string Backslash = "&quot;";
        public static string And = "&amp;";
        public static string Bullet = "&#8226;";
        public static string Quarter = "&#188;";
    }
}
