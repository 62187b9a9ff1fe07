/*
 * Moves a missile toward a target GameObject once SetGoal is called; until then it stays still.
 */
using UnityEngine;

public class DroneMissile : MonoBehaviour
{
    private Vector2 goal;
    private GameObject target;
    public float speed;
    private bool goalSet = false;

    // Update is called once per frame
    void Update()
    {
        if(goalSet)
        {
            //MOVE independent of fps
            float step = speed * Time.deltaTime;
            // The target's position is read every frame, so the missile follows a moving target,
            // while its facing is only set in SetGoal.
            transform.position = Vector2.MoveTowards(transform.position, target.transform.position, step);
        }
    }

    public void SetGoal(GameObject tarrget)
    {
        target = tarrget;
        goalSet = true;
        Vector3 vectorToTarget = target.transform.position - transform.position;
        vectorToTarget.Normalize();
        // Example: a target straight above gives Atan2(1, 0), which is 90 degrees.
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0, 0, angle);

    }
}
