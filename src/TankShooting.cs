/*
 * Fires a shell when the Jump button is pressed, at most once per 0.5 seconds. The shell spawns at
 * the scene object named "BulletSpawnPoint", is pushed with a fixed force, and the shot is
 * reported through SocketEmitter.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class TankShooting : MonoBehaviour
{
    public int BulletForce = 5000;
    public Transform Bullet;
    public AudioClip Fire;
    public Texture2D Cursor;

    private GameObject _bulletSpawnPoint;
    private float _nextFire = 0.0f;
    private float _fireRate = 0.5f;

    void Start()
    {
        UnityEngine.Cursor.visible = false;
        _bulletSpawnPoint = GameObject.Find("BulletSpawnPoint");
    }

    void OnGUI()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            UnityEngine.Cursor.visible = true;
        }

        // The comparison against the stored time is strict, so a shot at 3.0 s blocks the next one
        // until after 3.5 s.
        if (CrossPlatformInputManager.GetButtonDown("Jump") && Time.time > _nextFire)
        {
            gunShoot();
        }
    }

    public void gunShoot()
    {
        // The cooldown is set before the spawn check, so a missing spawn point still consumes it
        // and the sound still plays.
        _nextFire = Time.time + _fireRate;
        Transform shellInstance;
        if (_bulletSpawnPoint != null)
        {
            shellInstance = Instantiate(Bullet, _bulletSpawnPoint.transform.position, _bulletSpawnPoint.transform.parent.rotation) as Transform;
            // The push is along the negative right axis of this object's parent, so this object
            // needs a parent.
            shellInstance.GetComponent<Rigidbody>().AddForce(-transform.parent.right * 5000);
            SocketEmitter.SocketEmmiterObj.ShootEmit();
        }

        AudioSource audio = GetComponent<AudioSource>();
        audio.Play();
    }
}
