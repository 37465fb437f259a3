// Stands in for the SBS math package, which no registry serves: written from its caller.
namespace SBS.Math
{
    public static class SBSMath
    {
        /// <summary>
        /// The fractional part: x less its floor.
        /// </summary>
        public static float Frac(float x)
        {
            return x - (float)System.Math.Floor(x);
        }
    }
}
