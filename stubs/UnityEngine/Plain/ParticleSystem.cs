// Part of the Unity engine stand-in: a particle system, plain state; Play and Stop set a flag, nothing is simulated.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool enableEmission { get; set; } = true;
        public float emissionRate { get; set; } = 10f;
        public int maxParticles { get; set; } = 1000;
        public float playbackSpeed { get; set; } = 1f;
        public float startLifetime { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
