using UnityEngine;

public class DeathzoneDeactivator : MonoBehaviour
{
    public float deactivateTime;
    private float timer;
    // Use this for initialization
    void Start()
    {

    }

    public void OnActivation()
    {
        // The zone stays active for deactivateTime seconds counted from this call.
        timer = Time.time + deactivateTime;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Until OnActivation runs, timer is 0, so the object switches itself off at the first step
        // after time passes zero.
        if (Time.time > timer)
        {
            gameObject.SetActive(false);
        }
    }
}
