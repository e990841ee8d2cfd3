// Stand-in for the Geohash package, which no registry here serves: encodes a position as a
// geohash, the only call that the library makes.
using System.Text;

namespace Geohash
{
    public class Geohasher
    {
        private const string Base32 = "0123456789bcdefghjkmnpqrstuvwxyz";

        public string Encode(double latitude, double longitude, int precision = 6)
        {
            double[] lat = { -90, 90 };
            double[] lon = { -180, 180 };
            var hash = new StringBuilder();
            bool even = true;
            int bit = 0, ch = 0;
            while (hash.Length < precision)
            {
                double[] range = even ? lon : lat;
                double value = even ? longitude : latitude;
                double mid = (range[0] + range[1]) / 2;
                ch <<= 1;
                if (value >= mid)
                {
                    ch |= 1;
                    range[0] = mid;
                }
                else
                {
                    range[1] = mid;
                }
                even = !even;
                if (++bit == 5)
                {
                    hash.Append(Base32[ch]);
                    bit = 0;
                    ch = 0;
                }
            }
            return hash.ToString();
        }
    }
}
