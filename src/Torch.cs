/*
 * Flickers a torch light along an AnimationCurve over one-second cycles of timer. Every third
 * completed second, while the light's intensity is above zero, it lowers the torch's durability by
 * 1. It also keeps the parent's child at index 2 active on every step.
 */
using UnityEngine;

public class Torch : MonoBehaviour {

    private Light point;
    private GameObject ps;
    public AnimationCurve ac;
    private float timer;
    private int counter;
    public AverageFPS AFPS;
    public TOD_Weather weather;
    

    void Start()
    {
        point = GetComponent<Light>();
        ps = transform.parent.GetChild(2).gameObject;
    }

    void FixedUpdate()
    {
        if (!ps.activeSelf)
            ps.SetActive(true);
        timer += Time.deltaTime;
        if (timer >= 1f)
        {
            counter++;
            if (counter >= 3 && point.intensity > 0)
            {
                counter = 0;
                MyPlayer.instance.UpdateDurabilityTorch(-1f);
            }
            timer = 0;
        }
        point.intensity = ac.Evaluate(timer);
    }
}
