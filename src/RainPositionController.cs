using UnityEngine;

public class RainPositionController : MonoBehaviour
{
    GameObject player;
    Vector3 rain_position;
    // Use this for initialization
    void Start()
    {
        player = GameObject.FindWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the rain's own height and follows the player's x, staying 3 units ahead on z.
        transform.position = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z + 3.0f);
    }
}
