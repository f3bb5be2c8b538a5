/*
 * Moves a bullet forward each frame, destroys it after five seconds, and on a hit deals Damage to
 * the object_Parameters of whatever it struck. Hits come from a 1.5-unit raycast ahead or from
 * trigger contact. The target's BulletSplash is spawned if set, otherwise this bullet's Explosion.
 */
using UnityEngine;

namespace Game {
	public class object_Bullet : MonoBehaviour {
		public float MovingSpeed = 12f;
		public float Damage = 15f;
		float _lifeTime = 5f;
		Transform _t;
		private object_Parameters _myParams;
		public GameObject Explosion;
		RaycastHit _hit;
		Collider _col;
		void Start () {
			_t = transform;
			_myParams = GetComponent<object_Parameters>();
			_col = GetComponent <Collider>();
		}
	
		void Update () {

			// Step is forward / 16 times MovingSpeed per frame, not per second: a speed of 12
			// gives 0.75 units a frame.
			_t.position += _t.forward / 16f * MovingSpeed;
			_lifeTime -= Time.deltaTime;
			if (_lifeTime <= 0)
			{
				Destroy(gameObject);
			}

       
			if (Physics.Raycast(_t.position, _t.forward, out _hit, 1.5f))
			{
				if (_hit.collider.GetComponent <object_Parameters>().BulletSplash != null)
				{
					Instantiate(_hit.collider.GetComponent <object_Parameters>().BulletSplash, _hit.point, Quaternion.identity);
				}
				else if (Explosion != null)
				{
					Instantiate(Explosion, _hit.point - _t.forward / 3, _t.rotation);
				}
				_hit.collider.gameObject.GetComponent<object_Parameters>().TakeDamage(Damage);
				Destroy(gameObject);
				
			}
		}

		void Explode()
		{
		}

		void OnTriggerEnter(Collider other)
		{
			if (other.GetComponent <object_Parameters>().BulletSplash != null)
			{
				Instantiate(other.GetComponent <object_Parameters>().BulletSplash,_t.position, Quaternion.identity);
			}
			else if (Explosion != null)
			{
				Instantiate(Explosion, _t.position, _t.rotation);
			}
			other.gameObject.GetComponent<object_Parameters>().TakeDamage(Damage);
			Destroy(gameObject);
		}
	}
}
