    /// <summary>
    /// Card image paths under a Resources folder, used both for Resources.Load and as keys of
    /// ResourceManager's texture cache.
    /// </summary>
    public class Resource
    {
        public static string Img_SuitSpade = "Image/Spade";
        public static string Img_SuitClub = "Image/Club";
        public static string Img_SuitHeart = "Image/Heart";
        public static string Img_SuitDiamond = "Image/Diamond";

        /// <summary>
        /// Face cards have red and black artwork; CardScript picks by the card's colour.
        /// </summary>
        public static string Img_JRed = "Image/J_Red";
        public static string Img_JBlack = "Image/J_Black";

        public static string Img_QRed = "Image/Q_Red";
        public static string Img_QBlack = "Image/Q_Black";

        public static string Img_KRed = "Image/K_Red";
        public static string Img_KBlack = "Image/K_Black";
    }
