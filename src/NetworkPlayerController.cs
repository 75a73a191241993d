/*
 * Moves a remote tank to the positions, rotations, turret rotations, damage, shots and nick text
 * that the manager feeds in, applying each one directly with no smoothing. Awake caches the health
 * component and Start finds the turret and muzzle children, so calls that depend on them must come
 * after both have run.
 */
using UnityEngine;
using UnityEngine.UI;

public class NetworkPlayerController : MonoBehaviour
{
    private Transform _gunObject;

    public Text NickName;
    public string Id;
    public Transform Bullet;
    TankHealth _tankHealth;

    Transform _bulletSpawnPointNet;


    // Use this for initialization
    void Start()
    {
        _gunObject = this.transform.Find("topoTank");
        // Passing true also searches inactive children, and the loop keeps the first child with
        // this exact name.
        foreach (Transform child in GetComponentsInChildren<Transform>(true))
        {
            if (child.name == "BulletSpawnPointNet")
            {
                _bulletSpawnPointNet = child;
                break;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Move(Vector3 position)
    {
        transform.position = position;
    }

    public void Rotate(Quaternion rotation)
    {
        transform.rotation = rotation;
    }

    public void RotateGun(Quaternion rotation)
    {
        if (_gunObject != null)
        {
            _gunObject.rotation = rotation;
        }
    }

    public void TakeDamage(float amount)
    {
        if (_tankHealth != null)
        {
            _tankHealth.TakeDamage(amount);
        }
    }

    public void Shoot()
    {
        if (gameObject != null && _bulletSpawnPointNet != null)
        {
            // The shell takes the muzzle's position but the rotation of the muzzle's parent. It is
            // then pushed along the turret's negative right axis with a fixed force of 5000.
            Transform shellInstance =
                Instantiate(Bullet, _bulletSpawnPointNet.transform.position, _bulletSpawnPointNet.transform.parent.rotation) as Transform;
            shellInstance.GetComponent<Rigidbody>().AddForce(-_gunObject.transform.right * 5000f);
        }
    }

    public void ChangeNick(string message)
    {
        NickName.text = message;
    }

    void Awake()
    {
        _tankHealth = GetComponent<TankHealth>();
    }
}
