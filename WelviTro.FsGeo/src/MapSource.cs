/*
 * Source object that OrtogonalMap clears whenever its calibrated area or source parameters change.
 */
namespace WelviTro.FsGeo
{
    public class MapSource
    {

        public MapSource()
        {
        }

        public void Clear()
        {
        }
    }
}
