// Stand-in for UnityEngine.Random (Unity engine): Range over one shared System.Random.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random s_rand = new System.Random();

        // max is exclusive; an empty range gives min.
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            lock (s_rand) return s_rand.Next(min, max);
        }
    }
}
