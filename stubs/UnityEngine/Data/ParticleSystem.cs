// Stand-in of the Unity engine (UnityEngine.ParticleSystem): no particles; keeps the main module settings.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Only World and Custom exist here, and World is the default value 0, whereas Unity's enum
    /// also has Local, which is its value 0.
    /// </summary>
    public enum ParticleSystemSimulationSpace
    {
        World,
        Custom
    }

    public class ParticleSystem : Component
    {
        [SerializeField]
        private MinMaxGradient startColor = new MinMaxGradient(Color.white);
        [SerializeField]
        private ParticleSystemSimulationSpace simulationSpace;
        [SerializeField]
        private Transform customSimulationSpace;

        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxGradient startColor
            {
                get { return system.startColor; }
                set { system.startColor = value; }
            }

            public ParticleSystemSimulationSpace simulationSpace
            {
                get { return system.simulationSpace; }
                set { system.simulationSpace = value; }
            }

            public Transform customSimulationSpace
            {
                get { return system.customSimulationSpace; }
                set { system.customSimulationSpace = value; }
            }
        }

        [Serializable]
        public struct MinMaxGradient
        {
            public Color color;

            public MinMaxGradient(Color color)
            {
                this.color = color;
            }

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
    }
}
