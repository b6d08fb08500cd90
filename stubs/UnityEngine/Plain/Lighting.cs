// Part of the Unity engine stand-in: lights, lightmaps and light probes, plain state; nothing is lit.
namespace UnityEngine
{
    public class Light : Behaviour { }

    public class LightProbes : Object { }

    public class LightmapData
    {
        public Texture2D lightmapColor { get; set; }
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
        public static LightProbes lightProbes { get; set; }
    }
}
