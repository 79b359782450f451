/*
 * Holds compile-time numeric constants for the geographic routines: a GPS time origin in .NET
 * ticks with the tick rate, metric parameters such as the nautical mile and grid false origins,
 * degree/radian factors, WGS84 ellipsoid values with quantities derived from them, and several
 * indexed coefficient tables. Every member is a public const in one static class, so nothing is
 * computed or shared at run time. Because C# copies const values into each referencing assembly, a
 * change here reaches another assembly only after that assembly is rebuilt. Several values are
 * derived from the semimajor axis and flattening, so they must stay consistent if either changes.
 */
namespace WelviTro.FsGeo
{
    /// <summary>
    /// Constant values used in the GEOGRAPHIC LIBRARY subroutines.
    /// </summary> 
    public static class GeoConst
    {
        #region GPS

        /// <summary>
        /// The date from which GPS (GNSS) begins to reckon time, 
        /// in ticks = (10.000.000 ticks per second). The
        /// GPS epoch is the number of ticks that have passed from
        /// 1 January 0001 to 6 January, 1980 at 00:00:00 UTC.
        /// </summary>
        public const long GPS_EPOCH = 624515616000000000L;

        /// <summary>
        /// ticks per second
        /// </summary>
        public const long TICKS_IN_A_SECOND = 10_000_000;

        #endregion

        #region parameters

        /// <summary>
        /// Nautical Mile in meters
        /// </summary>
        public const uint NAUTICAL_MILE = 1852;

        /// <summary>
        /// false easting  = 500000m
        /// </summary>
        public const uint FALSE_EASTING = 500000;

        /// <summary>
        /// false northing = 10000000m
        /// </summary>
        public const uint FALSE_NORTHING = 10_000_000;

        /// <summary>
        /// conversion factor (degrees to radians)
        /// </summary>
        public const double DEG2RAD = System.Math.PI / 180.0;
        /// <summary>
        /// Reciprocal of DEG2RAD: 180 * DEG2RAD gives π, and π * RAD2DEG gives 180 again, up to
        /// rounding.
        /// </summary>
        public const double RAD2DEG = 180.0 / System.Math.PI;

        /// <summary>
        /// ellipsoid semimajor axis in meters (WGS84)
        /// </summary>
        public const int ellipsoidRadiusA = 6378137;

        /// <summary>
        /// ellipsoid flattening, f
        /// </summary>
        public const double ellipsoidFlatteningF = 0.0033528106647475126;

        /// <summary>
        /// radius of the FAI spehere (earth)
        /// 0.637100E+07
        /// </summary>
        // "Guide de La Federation Aeronautique Internationale" 1989, p. 213 
        public const double FAI_SPHERE_R = 6.371E6 ;
        #endregion

        #region datums

        /// <summary>
        /// AA0 lies between the semiminor and semimajor axes given in this class (6356752.3 &lt;
        /// 6375585.7 &lt; 6378137).
        /// </summary>
        public const double AA0 = 6_375_585.745_2;
        public const double AA1 = 1.5684833362218868E-07;

        #region EE2/EI2

        /// <summary>
        /// first eccentricity squared
        /// </summary>
        public const double EE2 = 0.006_694_379_990_141_317;

        /// <summary>
        /// e'' = e at Quadratic datum equation/ e = first eccentricity
        /// </summary>
        public const double EI2 = 1.0067394967422765;
        #endregion

        /// <summary>
        /// MM0 is just under 1, and each later MM term is about three orders of magnitude smaller
        /// than the one before (about 2.5e-3, 2.6e-6 and 3.4e-9).
        /// </summary>
        public const double MM0 = 0.9983242984527952;
        public const double MM1 = 0.002_514_607_060_518_705;
        public const double MM2 = 0.000_002_639_046_594_337_621_7;
        public const double MM3 = 3.4180460865957886E-09;

        /// <summary> 
        /// normal radius
        /// </summary>
        public const double NN1 = 0.001_679_220_386_383_704_7;

        /// <summary> 
        /// Radius of curvature
        /// </summary>
        public const double RR0 = 0.000_000_157_111_605_786_473_5;
        /// <summary>
        /// RR1 through RR4 also shrink by about three orders of magnitude each, while RR0 above is
        /// of the same order as AA1 and does not follow that sequence.
        /// </summary>
        public const double RR1 = 0.002_518_826_584_390_688_2;
        public const double RR2 = 0.000_003_700_949_035_620_534;
        public const double RR3 = 0.000_000_007_447_813_767_503_948;
        public const double RR4 = 0.000_000_000_017_035_993_238_596_31;
        #endregion

        #region map_projections

        /// <summary>
        /// Many C coefficients are plain rationals written as doubles: C20 is -1/5040, C21 is
        /// 179/5040, C24 is -1/5, C27 is 1/120, C30 is 1/6 and C31 is 1. Multiplying a value back
        /// to a whole number confirms it.
        /// </summary>
        public const double C20 = -0.0001984126984126984;
        public const double C21 = 0.035515873015873015;
        public const double C22 = -0.09503968253968254;
        public const double C23 = 0.012103174603174604;
        public const double C24 = -0.2;
        public const double C25 = 0.03333333333333333;
        public const double C26 = 0.06666666666666667;
        public const double C27 = 0.008333333333333333;
        public const double C28 = -0.016666666666666666;
        public const double C29 = 0.008333333333333333;
        public const double C30 = 0.16666666666666666;
        public const double C31 = 1;

        /// <summary>
        /// C32 is -1/40320, and C41 and C43 are 1/720. Several constants share a value (C30 and C44
        /// are both 1/6; C27 and C29 are both 1/120), so changing one does not change its twin.
        /// </summary>
        public const double C32 = -0.0000248015873015873;
        public const double C33 = 0.013467261904761905;
        public const double C34 = -0.0771577380952381;
        public const double C35 = 0.034350198412698416;
        public const double C36 = -0.26666666666666666;
        public const double C37 = 0.12222222222222222;
        public const double C38 = 0.23333333333333334;
        public const double C39 = -0.03888888888888889;
        public const double C40 = -0.044444444444444446;
        public const double C41 = 0.001388888888888889;
        public const double C42 = -0.002777777777777778;
        public const double C43 = 0.001388888888888889;
        public const double C44 = 0.16666666666666666;
        public const double C45 = 0.041666666666666664;
        public const double C46 = -0.041666666666666664;
        public const double C47 = 0.5;

        /// <summary>
        /// C50 and C51 are the exact binary fractions 5/128 and 13/128. C53 repeats C35, and C54
        /// and C55 are the negatives of C36 and C37.
        /// </summary>
        public const double C50 = 0.0390625;
        public const double C51 = 0.1015625;
        public const double C52 = 0.09010416666666667;
        public const double C53 = 0.034350198412698416;
        public const double C54 = 0.26666666666666666;
        public const double C55 = -0.12222222222222222;
        public const double C56 = -1.1833333333333333;
        public const double C57 = 0.35;
        public const double C58 = -0.3125;
        public const double C59 = 2.0416666666666665;
        public const double C60 = -0.3125;
        public const double C61 = 0.75;
        public const double C62 = -1.25;
        public const double C63 = -0.5;
        public const double C64 = -0.16666666666666666;
        public const double C65 = -0.375;
        public const double C66 = 0.375;
        public const double C67 = 0.5;
        public const double C68 = -0.5;


        /// <summary>
        /// C70 is -1/7, and C73, C74 and C75 are the negatives of C23, C24 and C25.
        /// </summary>
        public const double C70 = -0.14285714285714285;
        public const double C71 = -0.2619047619047619;
        public const double C72 = -0.13134920634920635;
        public const double C73 = -0.012103174603174604;
        public const double C74 = 0.2;
        public const double C75 = -0.03333333333333333;
        public const double C76 = -0.5666666666666667;
        public const double C77 = 0.075;
        public const double C78 = 0.6;
        public const double C79 = 0.2;
        public const double C80 = -0.16666666666666666;
        public const double C81 = -0.3333333333333333;
        public const double C82 = 1;

        /// <summary>
        /// C90 has the same value as ZZ1, and C92 times C93 comes to 1.0, so each is the reciprocal
        /// of the other.
        /// </summary>
        public const double C90 = 0.05235987755982989;
        public const double C91 = 9.54929658551372;
        public const double C92 = 1.4629180792671596E-09;
        public const double C93 = 683565275.5764316;
        #endregion

        #region zones

        //Zone constants:

        public const double ZZb = -1.3962634015954636;
        /// <summary>
        /// From ZZb to ZZw the lettered values rise in equal steps of 0.13962634015954636, skipping
        /// the letters i and o. ZZc through ZZw mirror each other about ZZm = 0 (ZZc = -ZZw, ZZl =
        /// -ZZn), and ZZx lies one and a half steps above ZZw.
        /// </summary>
        public const double ZZc = -1.2566370614359172;
        public const double ZZd = -1.117010721276371;
        public const double ZZe = -0.9773843811168246;
        public const double ZZf = -0.8377580409572782;
        public const double ZZg = -0.6981317007977318;
        public const double ZZh = -0.5585053606381855;
        public const double ZZj = -0.4188790204786391;
        public const double ZZk = -0.2792526803190927;
        public const double ZZl = -0.13962634015954636;
        public const double ZZm = 0;
        public const double ZZn = 0.13962634015954636;
        public const double ZZp = 0.2792526803190927;
        public const double ZZq = 0.4188790204786391;
        public const double ZZr = 0.5585053606381855;
        public const double ZZs = 0.6981317007977318;
        public const double ZZt = 0.8377580409572782;
        public const double ZZu = 0.9773843811168246;
        public const double ZZv = 1.117010721276371;
        public const double ZZw = 1.2566370614359172;
        public const double ZZx = 1.4660765716752369;

        /// <summary>
        /// ZZ0 to ZZ6 increase from 0 with uneven gaps, and ZZ1 has the same value as C90.
        /// </summary>
        public const double ZZ0 = 0;
        public const double ZZ1 = 0.05235987755982989;
        public const double ZZ2 = 0.15707963267948966;
        public const double ZZ3 = 0.20943951023931956;
        public const double ZZ4 = 0.3665191429188092;
        public const double ZZ5 = 0.5759586531581288;
        public const double ZZ6 = 0.7330382858376184;
        #endregion

        #region direct and inverse

        /// <summary>
        /// D10 equals 1 - ellipsoidFlatteningF (1 - 0.0033528106647475126 = 0.9966471893352525), so
        /// it must change together with the flattening.
        /// </summary>
        public const double D10 = 0.9966471893352525;
        public const double D11 = 2.0;

        /// <summary>
        /// D12 is ellipsoidFlatteningF / 16.
        /// </summary>
        public const double D12 = 0.00020955066654671753;
        public const double D13 = 4.0;

        public const double D14 = 0.0033528106647474805;
        public const double D15 = 4.0;
        public const double D16 = 3.0;
        public const double D17 = 1.0;
        public const double D18 = 2.0;
        public const double D19 = 1.0;
        public const double D20 = System.Math.PI;

        /// <summary>
        /// D21 equals EI2 - 1 and also EE2 / (1 - EE2), about 0.0067395, so it depends on the same
        /// flattening. D22 to D25 are the exact binary fractions -175/16384, 5/256, -3/64 and 1/4.
        /// </summary>
        public const double D21 = 0.006739496742276435;
        public const double D22 = -0.01068115234375;
        public const double D23 = 0.01953125;
        public const double D24 = -0.046875;
        public const double D25 = 0.25;
        public const double D26 = 1.0;

        /// <summary>
        /// D27 and D28 are the exact fractions -47/1024 and 37/512, and D34 is -1/6.
        /// </summary>
        public const double D27 = -0.0458984375;
        public const double D28 = 0.072265625;
        public const double D29 = -0.125;
        public const double D30 = 0.25;
        public const double D31 = 0.25;
        public const double D32 = 2.0;
        public const double D33 = -1.0;
        public const double D34 = -0.16666666666666666;
        public const double D35 = 4.0;
        public const double D36 = -3.0;
        public const double D37 = 4.0;
        public const double D38 = -3.0;

        /// <summary>
        /// The WGS84 semi-minor axis in metres, a x (1 - f), from ellipsoidRadiusA and
        /// ellipsoidFlatteningF.
        /// </summary>
        public const double ellipsoidRadiusB = 6356752.314245179;
        #endregion
    }
}
