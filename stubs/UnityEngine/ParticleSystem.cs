// Stands in for Unity's engine (UnityEngine): ParticleSystem, its modules (value handles onto the system) and
// ParticleSystemRenderer. Nothing is drawn: particles are born (Emit, the emission rate), move by their velocity and
// die after their lifetime, so particleCount and Get/SetParticles behave as in Unity (the system is a MonoBehaviour
// only to get the engine's Update each frame).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ParticleSystemCustomData { Custom1, Custom2 }

	public enum ParticleSystemShapeMultiModeValue { Random, Loop, PingPong, BurstSpread }

	public class ParticleSystemRenderer : Renderer { }

	public class ParticleSystem : MonoBehaviour
	{
		// Unity's default start lifetime and size; the scene's own values are art and missing
		const float Lifetime = 5, Size = 1;

		public struct MinMaxCurve
		{
			public float constantMin, constantMax;
			public MinMaxCurve(float constant) { constantMin = constantMax = constant; }
			public float constant { get { return constantMax; } set { constantMin = constantMax = value; } }
			public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
		}

		public struct Particle
		{
			internal float remainingLifetime;
			public Vector3 position { get; set; }
			public Vector3 velocity { get; set; }
			public Vector3 startSize3D { get; set; }
			public float GetCurrentSize(ParticleSystem system) { return startSize3D.x; }
		}

		public struct EmissionModule
		{
			internal ParticleSystem system;
			public MinMaxCurve rateOverTime { get { return system.rate; } set { system.rate = value; } }
		}

		public struct ShapeModule
		{
			internal ParticleSystem system;
			public ParticleSystemShapeMultiModeValue arcMode { get { return system.arcMode; } set { system.arcMode = value; } }
			public Vector3 position { get { return system.shapePosition; } set { system.shapePosition = value; } }
		}

		public struct VelocityOverLifetimeModule
		{
			internal ParticleSystem system;
			public MinMaxCurve x { get { return system.velocityX; } set { system.velocityX = value; } }
		}

		public struct TextureSheetAnimationModule
		{
			internal ParticleSystem system;
			public int rowIndex { get { return system.rowIndex; } set { system.rowIndex = value; } }
		}

		// emits nothing until the game sets a rate (the scene's rates are art)
		MinMaxCurve rate;
		ParticleSystemShapeMultiModeValue arcMode;
		Vector3 shapePosition;
		MinMaxCurve velocityX;
		int rowIndex;
		float toEmit;
		readonly List<Particle> particles = new List<Particle>();

		public EmissionModule emission { get { return new EmissionModule { system = this }; } }
		public ShapeModule shape { get { return new ShapeModule { system = this }; } }
		public VelocityOverLifetimeModule velocityOverLifetime { get { return new VelocityOverLifetimeModule { system = this }; } }
		public TextureSheetAnimationModule textureSheetAnimation { get { return new TextureSheetAnimationModule { system = this }; } }

		public int particleCount { get { return particles.Count; } }

		public void Emit(int count)
		{
			for (int i = 0; i < count; i++)
				particles.Add(new Particle { remainingLifetime = Lifetime, position = transform.position + shapePosition, startSize3D = new Vector3(Size, Size, Size) });
		}

		public int GetParticles(Particle[] buffer)
		{
			int n = Math.Min(buffer.Length, particles.Count);
			particles.CopyTo(0, buffer, 0, n);
			return n;
		}

		public void SetParticles(Particle[] buffer, int size)
		{
			particles.Clear();
			for (int i = 0; i < size; i++) if (buffer[i].remainingLifetime > 0) particles.Add(buffer[i]);
		}

		// the custom data module is art: every particle's data is zero
		public int GetCustomParticleData(List<Vector4> customData, ParticleSystemCustomData streamIndex)
		{
			customData.Clear();
			for (int i = 0; i < particles.Count; i++) customData.Add(new Vector4());
			return particles.Count;
		}

		// each frame (scaled time): particles age, move and die; the emission rate (the middle of min and max) adds new ones
		void Update()
		{
			float dt = Time.deltaTime;
			for (int i = particles.Count - 1; i >= 0; i--)
			{
				Particle p = particles[i];
				p.remainingLifetime -= dt;
				p.position += p.velocity * dt;
				if (p.remainingLifetime <= 0) particles.RemoveAt(i);
				else particles[i] = p;
			}
			toEmit += (rate.constantMin + rate.constantMax) / 2 * dt;
			int n = (int)toEmit;
			toEmit -= n;
			Emit(n);
		}
	}
}
