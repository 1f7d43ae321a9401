/*
 * Two instances, one for gems and one for coins, register themselves in Awake as the static gems
 * and coins by their kind. CallNonStaticEmission lets any code fire them. Each burst comes out at
 * particlePosition, spreads for 0.3 s unless direct is set, and then flies straight at Target.
 */
using UnityEngine;

public class CoinParticle : MonoBehaviour {

	public static Vector3 particlePosition; //donde nacen las particulas
	public static bool direct; //true: vuelan directo al contador; false: primero se dispersan
	static CoinParticle gems, coins;

	public int kind; //0 gemas, 1 monedas
	public Transform Target; //contador al que vuelan
	public float speed = 15f;
	ParticleSystem system;
	ParticleSystem.Particle[] particles = new ParticleSystem.Particle[1000];
	float spreadTime;

	void Awake() {
		system = GetComponent<ParticleSystem>();
		if (kind == 0) {
			gems = this;
		} else {
			coins = this;
		}
	}

	//kind: 0 gemas, 1 monedas, 2 ambas
	public static void CallNonStaticEmission(int amount, int kind = 0) {
		// Kind 2 passes both checks, 0 fires only gems and 1 fires only coins.
		if (kind != 1 && gems != null) {
			gems.Emission(amount);
		}
		if (kind != 0 && coins != null) {
			coins.Emission(amount);
		}
	}

	void Emission(int amount) {
		transform.position = particlePosition;
		system.Emit(amount);
		spreadTime = direct ? 0f : 0.3f;
	}

	void Update() {
		if (system.particleCount == 0) {
			return;
		}
		if (spreadTime > 0) {
			spreadTime -= Time.deltaTime;
			return;
		}
		int count = system.GetParticles(particles);
		for (int i = 0; i < count; i++) {
			// Velocity is zeroed so only MoveTowards moves the particles.
			particles[i].velocity = Vector3.zero;
			particles[i].position = Vector3.MoveTowards(particles[i].position, Target.position, speed * Time.deltaTime);
		}
		system.SetParticles(particles, count);
	}
}
