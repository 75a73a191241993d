/*
 * Tracks health from 1 down to 0 and shows it directly as an image fill. At 0 or below it plays a
 * reused explosion once and hands the tank to Respawner, which reactivates it with health
 * refilled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TankHealth : MonoBehaviour
{
    public Image FillImage;
	public GameObject ExplosionPrefab;

    private AudioSource _ExplosionAudio;
    private ParticleSystem _ExplosionParticles;
    private float _CurrentHealth;
    private bool _Dead;

    private float _StartingHealth = 1f;

    private void Awake()
    {
        // One particle object is created per tank, unparented and kept hidden until it is moved to
        // the tank on death.
        _ExplosionParticles = Instantiate(ExplosionPrefab).GetComponent<ParticleSystem>();
        _ExplosionAudio = GameObject.Find("Network Player Manager").GetComponent<AudioSource>();
        _ExplosionParticles.gameObject.SetActive(false);
    }

    private void Update()
    {
        if (_Dead && !_ExplosionAudio.isPlaying)
        {
            _ExplosionAudio.Play();
        }
    }

    /// <summary>
    /// Public so Respawner can reset health explicitly; Unity also calls it on every activation.
    /// </summary>
    public void OnEnable()
    {
        _CurrentHealth = _StartingHealth;
        _Dead = false;

        SetHealthUI();
    }

    public void TakeDamage(float amount)
    {
        _CurrentHealth -= amount;
        SetHealthUI();

        // _Dead stops later hits from repeating the death. For example, 0.3 damage per shell
        // leaves 0.7, 0.4 and 0.1, then about -0.2 on the fourth hit, which triggers death.
        if (_CurrentHealth <= 0f && !_Dead)
        {
            OnDeath();
        }
    }

    private void SetHealthUI()
    {
		FillImage.fillAmount = _CurrentHealth;
    }


    private void OnDeath()
    {
        _Dead = true;
		_ExplosionParticles.transform.position = transform.position;
        _ExplosionParticles.gameObject.SetActive(true);
        _ExplosionParticles.Play();

        _ExplosionAudio.Play();
        Respawner.Death(this.gameObject, this.gameObject.transform.position, 5.0f);
    }
}
