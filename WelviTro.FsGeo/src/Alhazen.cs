/*
 * Finds a point on the circle of radius r around gp2 for the waypoints gp1, gp2 and gp3, working
 * in UTM metres divided by r so that the circle becomes the unit circle. It returns null when gp1
 * or gp3 lies within r of gp2. When the straight gp1–gp3 leg passes within r, it returns the
 * nearest point of that leg. Otherwise it bisects the arc for the point where both lines make
 * equal angles with the radius.
 */
using System;


namespace WelviTro.FsGeo
{
	public static class Alhazen
	{
        private struct PointD
        {
            internal double x,y;
        }

        public static Geopoint WptShortcut(Geopoint gp1, Geopoint gp2, Geopoint gp3, double r)
        {
            PointD v0,v1,v2;
            byte utmZ = 0;
            char utmZChar;

            GeoUtil.DegToUtm(gp2.Deg_lon, gp2.Deg_lat, out v2.x, out v2.y, ref utmZ, out utmZChar);
            GeoUtil.DegToUtm(gp1.Deg_lon, gp1.Deg_lat, out v0.x, out v0.y, ref utmZ, out utmZChar);
            GeoUtil.DegToUtm(gp3.Deg_lon, gp3.Deg_lat, out v1.x, out v1.y, ref utmZ, out utmZChar);

            PointD s0,s1,s2;
            // With r = 1000 and gp1 3000 m east of gp2, s0 = (3, 0); at 800 m its length would be
            // 0.8, which fails the test below.
            s0.x = (v0.x - v2.x)/r;
            s0.y = (v0.y - v2.y)/r;

            s2.x = (v1.x - v2.x)/r;
            s2.y = (v1.y - v2.y)/r;
            if(s0.x*s0.x+s0.y*s0.y <= 1  ||  s2.x*s2.x+s2.y*s2.y <= 1)
            {
                return null;
            }

		
            PointD s4,s5,v3,v4,v5;
            double divisor = (s2.x-s0.x)*(s2.x-s0.x) + (s2.y-s0.y)*(s2.y-s0.y);
            double parameter, cross;
            
			// parameter places the foot of the perpendicular from gp2 along s0→s2, at 0 for s0 and
			// 1 for s2; cross²/divisor is that foot's squared distance from gp2.
			parameter = (s0.x*(s0.x-s2.x) + s0.y*(s0.y-s2.y))/divisor;
			cross     = s0.y*s2.x-s0.x*s2.y;

			if(0<=parameter  &&  parameter<=1  &&  cross*cross <= divisor)
			{
				v3.x = r*((s0.y-s2.y)*cross/divisor) + v2.x;
				v3.y = r*((s2.x-s0.x)*cross/divisor) + v2.y;
				return new Geopoint(utmZ, utmZChar, v3.x, v3.y);
			}

		
		
            divisor = Math.Sqrt(s0.x*s0.x+s0.y*s0.y);
            s4.x = s0.x/divisor;
            s4.y = s0.y/divisor;

            divisor = Math.Sqrt(s2.x*s2.x+s2.y*s2.y);
            s5.x = s2.x/divisor;
            s5.y = s2.y/divisor;

            v5.x = 0;
            v5.y = 0;
            const int N = 32;
            // Each pass halves the arc between the unit directions s4 and s5. It compares the
            // cosines of the angles that the lines to gp1 and gp3 make with the midpoint radius,
            // then moves one bound to the midpoint.
            for(int i=0; i<N; i++)
            {
                v5.x = s4.x + s5.x;
                v5.y = s4.y + s5.y;
                divisor = Math.Sqrt(v5.x*v5.x + v5.y*v5.y);
                v5.x = v5.x/divisor;
                v5.y = v5.y/divisor;

                v3.x = s0.x -v5.x;
                v3.y = s0.y -v5.y;

                v4.x = s2.x -v5.x;
                v4.y = s2.y -v5.y;

                divisor = (v3.x*v5.x + v3.y*v5.y) / Math.Sqrt(v3.x*v3.x+v3.y*v3.y);
                cross   = (v4.x*v5.x + v4.y*v5.y) / Math.Sqrt(v4.x*v4.x+v4.y*v4.y);


                if(cross < divisor)
                {
                    s4.x = v5.x;
                    s4.y = v5.y;
                }
                else
                {
                    s5.x = v5.x;
                    s5.y = v5.y;
                }
            }
            v3.x = r*v5.x + v2.x;
            v3.y = r*v5.y + v2.y;
            return new Geopoint(utmZ, utmZChar, v3.x, v3.y);
        }
    }
}
