/*
 * Moves a projectile straight forward each frame and switches it off after ten seconds or on the
 * first raycast hit. On a hit it damages the hit transform through MyPlayer.Attack and plays the
 * explosion at the impact point. OnEnable resets the timer, so each reactivation gets the full ten
 * seconds.
 */
using UnityEngine;

public class Fireboll : MonoBehaviour
{
    public float speed = 10;
    public float power;
    float timer = 10;

    RaycastHit hit;

    public ParticleSystem Explosion;

    void OnEnable()
    {
        timer = 10;
    }

    void Disable()
    {
        this.gameObject.SetActive(false);
    }

    private void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0) Disable();

        this.transform.Translate(this.transform.forward * Time.deltaTime * speed,Space.World);
        // The ray reaches twice this frame's travel, e.g. speed 10 at 0.02 s per frame gives 0.4
        // units.
        if (Physics.Raycast(transform.position, this.transform.forward, out hit, Time.deltaTime * speed * 2))
        {
            Debug.Log("popali kuda-to: " + hit.transform.name);
            // Power is truncated to an int for the damage value.
            MyPlayer.instance.Attack(hit.transform, (int)power);

            Explosion.transform.position = this.transform.position + this.transform.forward * Time.deltaTime * speed;
            Explosion.Play();

            Disable();
        }
        
    }

}
