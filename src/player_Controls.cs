/*
 * Flight controller for the player plane: each fixed step it moves forward, steers from the mouse
 * offset, eases the camera and reticle, fires bullets with an overheat lock, and forces
 * destruction after eight seconds out of bounds or on any collision. SetCameraControl detaches the
 * camera and turns off mouse steering, speed changes and shooting until control is given back.
 */
using UnityEngine;
using Game;

public class player_Controls : MonoBehaviour {
	
	public float MovingSpeed = 5.0f;
	
	/// <summary>
	/// Local camera offset behind the plane, before the mouse-driven shift is added.
	/// </summary>
	public Vector3 CameraDefaultPosition = new Vector3(0.0f, 2.0f, -7.0f);
	
	public GameObject Bullet;
	public Transform[] ShootPositions;
	
	public float ReloadTime = 0.25f;
	
	/// <summary>
	/// Rotates through ShootPositions; starting at 0, the first shot uses index 1, then wraps.
	/// </summary>
	private int _shootPositionIndex;
	
	private float _reloadTimer;
	
	private bool _isCameraControlling = true;
	
	/// <summary>
	/// Seconds allowed outside the flight area before forced destruction.
	/// </summary>
	private float _destroyTimer = 8.0f;
	
	private Transform _cameraTransform,
					    _t,
						_model;
	private GameObject _go;			
	
	private AudioSource _audio;

	private Vector2 _screenSize,
					_mousePosition;
	private Transform _vent;
	
	/// <summary>
	/// Peregrev gains 0.025 per shot; reaching 1 sets Peregret, which blocks firing until Peregrev
	/// decays to 0.1 or below.
	/// </summary>
	public float Peregrev = 0f;
	public bool Peregret = false;
	
	private GUITexture _reticle;

	// Use this for initialization
	void Start () {		
		_cameraTransform = GameObject.FindGameObjectWithTag("MainCamera").transform;
		
		_t = transform;
		
		_model = _t.FindChild("Model");
		
		_vent = _model.transform.FindChild ("Vent");
		
		_audio = GetComponent<AudioSource>();
		
		_go = gameObject;
		
		// Half the screen size, used as the centre; dividing a centred mouse offset by it gives
		// roughly -1 to 1.
		_screenSize = new Vector2(Screen.width / 2, Screen.height / 2);
		
		_reticle = GameObject.Find("Reticle").GetComponent<GUITexture>();
		_reticle.pixelInset = new Rect(Screen.width / 2 - 15, Screen.height / 2 - 15, 30, 30);
	}
		
	
	void FixedUpdate () {	

		Move ();
		
		CameraController();
		
		Attack();

        if (Peregrev > 0.1f)
        {
            // Multiplies heat by 0.995 each step, so 1.0 falls to 0.1 in about 459 fixed steps.
            Peregrev -= 0.001f*(Peregrev * 5f);
        }
		else if (Peregret) {
            Peregret = false;
            Peregrev = 0f;
        }

        // Bounds are ±680 on x and z with a ceiling of 140 on y; no floor is checked.
        if (_t.position.x > 680.0f || _t.position.z > 680.0f || _t.position.x < -680.0f || _t.position.z < -680.0f || _t.position.y > 140.0f)
        {
            _destroyTimer -= Time.deltaTime;
        }
        else
        {
            _destroyTimer = 8.0f;
        }
		
		// DESTROY PLANE IF ARRIVE LIMIT
		if(_destroyTimer <= 0.0f){
            // Repeats every step while the timer stays at or below zero.
            gameObject.GetComponent<object_Parameters>().TakeDamage(9999.0f);
		}
		
		// AUDIO CONTROL
		_audio.pitch = Mathf.Clamp(Mathf.Lerp(_audio.pitch, MovingSpeed / 7, Time.deltaTime * 2), 0.2f, 1.2f);
		_audio.volume = Mathf.Clamp(Mathf.Lerp(_audio.volume, MovingSpeed / 7 - 0.65f, Time.deltaTime * 2), 0.1f, 0.4f);
	}
	
	
	void CameraController () {
		
		// The camera eases toward its default offset shifted up to 3 units sideways and 1.5 up by
		// the normalised mouse offset.
		if(_isCameraControlling){
			
			// POSITION
			_cameraTransform.localPosition = Vector3.Lerp(_cameraTransform.localPosition, CameraDefaultPosition + new Vector3(_mousePosition.x / _screenSize.x * 3, _mousePosition.y / _screenSize.y * 1.5f, 0.0f), Time.deltaTime * 3);
			
			if(_cameraTransform.position != Vector3.zero){
				_cameraTransform.position = Vector3.MoveTowards(_cameraTransform.position, Vector3.zero, Time.deltaTime * 1);
			}
			
			// DIRECTION
			if(_cameraTransform.localRotation != Quaternion.identity){
				// Rotation returns to identity at 50 degrees per second; the reticle then follows
				// the mouse offset, scaled to pixels.
				_cameraTransform.localRotation = Quaternion.RotateTowards(_cameraTransform.localRotation, Quaternion.identity, Time.deltaTime * 50);
			}
			
			// RETICLE
			_reticle.pixelInset = new Rect(
				Mathf.Lerp (
					_reticle.pixelInset.x, 
					Screen.width / 2 - 15 - (_mousePosition.x / _screenSize.x) * 3 * 45, 
					Time.deltaTime * 3
				),					
				
				Mathf.Lerp (
					_reticle.pixelInset.y, 
					Screen.height / 2 - 45 - (_mousePosition.y / _screenSize.y) * 1.5f * 60, 
					Time.deltaTime * 3
				),
				
				30,
				30);
		}
	}
	
	
	/// <summary>
	/// Advances MovingSpeed/16 units per fixed step, 0.3125 at speed 5; Q and E roll 0.5 degrees
	/// per step.
	/// </summary>
	void Move () {
		// USUAL MOVING
		_t.position +=  _t.forward / 16.0f * MovingSpeed;
		_vent.Rotate(0, MovingSpeed * 3, 0);
        if (Input.GetKey(KeyCode.Q))
        {
            _t.Rotate(0, 0, 0.5f);
        }
        if (Input.GetKey(KeyCode.E))
        {
            _t.Rotate(0, 0, -0.5f);
        }
        // CAMERA CONTROL
        if (_isCameraControlling){	
			_mousePosition = Input.mousePosition;	
			_mousePosition -= _screenSize;
			
			// Maximum pitch or yaw is 0.75 degrees per step; the scroll wheel changes speed within
			// 3 to 7.
			_t.Rotate(
					-_mousePosition.y / _screenSize.y * 0.75f, 
					_mousePosition.x / _screenSize.x * 0.75f, 
					0);
			
			// USUAL MOVING
			MovingSpeed = Mathf.Clamp (MovingSpeed + Input.GetAxis("Mouse ScrollWheel") * 2.0f, 3.0f, 7.0f);
		}	
	}
	
	void Attack(){
		// CHECK PULEMET RELOAD
		if(_reloadTimer > 0.0f){
			_reloadTimer -= Time.deltaTime;
		}
		if(_isCameraControlling){
			// SHOOTING
            if (Input.GetMouseButtonDown(0))
            {
                // Clicking while overheated replays the vent sound if it has stopped.
                if (Peregret && !_vent.GetComponent<AudioSource>().isPlaying)
                {
                    _vent.GetComponent<AudioSource>().Play();
                }                
            }
			if(Input.GetMouseButton(0) && _reloadTimer <= 0 && !Peregret && Bullet != null){
				if (_shootPositionIndex < ShootPositions.Length - 1)
                {
					_shootPositionIndex++ ;
				}
				else{
					_shootPositionIndex = 0;
				}
				Peregrev += 0.025f;
                // Without decay, 40 shots would reach the lock.
                if (Peregrev >= 1f)
                {
                    Peregret = true;
                    _vent.GetComponent<AudioSource>().Play();
                }
				_model.GetComponent<AudioSource>().Play();				
				Instantiate(Bullet, ShootPositions[_shootPositionIndex].position, _t.rotation);
					
				// Limits fire rate to about one shot per ReloadTime.
				_reloadTimer = ReloadTime;
				
				
			}
		}
	}
	
	public void SetCameraControl(bool _getControlBack){
		// The camera is re-parented only when control actually changes.
		if(!_isCameraControlling && _getControlBack == true){
			_cameraTransform.parent = _t;
		}
		else if(_isCameraControlling && _getControlBack == false){
			_cameraTransform.parent = null;
		}
		
		_isCameraControlling = _getControlBack;
	}
	
    void OnCollisionEnter(Collision _other)
    {
        // Both this plane and whatever it hits take 9999 damage.
        gameObject.GetComponent<object_Parameters>().TakeDamage(9999.0f);
        _other.gameObject.GetComponent<object_Parameters>().TakeDamage(9999.0f);
    }
}
