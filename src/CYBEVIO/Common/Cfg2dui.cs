/*
 * Holds three comma-separated strings for a local position, rotation and scale.
 */
namespace CYBEVIO.Common
{
    public class Cfg2dui
    {
        public string LocalPosition { get; set; }   //0,0,0

        public string LocalEuler { get; set; }  //0,0,0

        public string LocalScale { get; set; }  //1,1,1
    }
}
