using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public PlayerVariables playerHealth;
    public Slider slider;
    // Start is called before the first frame update
    void Start()
    {
        playerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent("PlayerVariables") as PlayerVariables;
        // The maximum is read once at start, so the bar begins full.
        slider.maxValue = playerHealth.health;
        slider.value = playerHealth.health;
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame, so the slider mirrors health without any events.
        slider.value = playerHealth.health;
    }
}
