using UnityEngine;

public class Collectable : MonoBehaviour 
{
    public GameObject ParticleEffect;
    private ParticleSystem particles;
    private AudioSource audio;

    /// <summary>
    /// The effect is spawned in Awake so it stays behind after this object is disabled on pickup.
    /// </summary>
    void Awake()
    {
        // A scene object named "CollectablesSound" must exist.
        audio = GameObject.Find("CollectablesSound").GetComponent<AudioSource>();
        // if there's a particle effect
        if (ParticleEffect != null)
        {
            // create an instance of it
            GameObject go = Instantiate(ParticleEffect, transform.position, Quaternion.identity);
            // always parent particles to level
            go.transform.parent = transform.parent;
            // get the particle system
            particles = go.GetComponent<ParticleSystem>();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // play particles, if there are any
            audio.Play();
            if (particles != null)
            {
                particles.enableEmission = true;
                particles.Play();
            }
            // deactivate
            gameObject.SetActive(false);
        }
    }
}
