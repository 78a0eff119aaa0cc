/*
 * Pulls this coin toward the rider at 35 units per second once it is within 7 units, while the
 * magnet is active and the run has not failed.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

    GameController gController;
    public float dist;

    void Start () {
        gController = Camera.main.GetComponent<GameController>();
    }

    void Update ()
    {
        if (gController.gameStatu != GameController.GameStatu.Failed && gController.magnet)
        {
            dist = Vector3.Distance(transform.position, gController.motorController.transform.position);
            if (dist < 7)
            {
                transform.position = Vector3.MoveTowards(transform.position, gController.motorController.transform.position, 35f * Time.deltaTime);
            }
        }
    }
}
