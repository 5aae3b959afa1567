/*
 * Forwards collisions of Drop-type balls on layer 8 to GameMaster as enter and exit events, unless
 * this wall is marked as the top wall.
 */
using UnityEngine;

public class DropCollisionManager : MonoBehaviour
{
    private Ball ball;
    public bool isTopWall;
	void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.layer == 8)
        {
            // The ball field is reused for each contact and holds the last ball that touched this
            // wall.
            ball = coll.gameObject.GetComponent<Ball>();
            if (ball && ball.BallType==DataMaster.BallType.Drop && !isTopWall)
            {
                GameMaster.getInstance.OnColEnterDropBall(ball);
            }
        }
    }

    void OnCollisionExit2D(Collision2D coll)
    {
        if (coll.gameObject.layer == 8)
        {
            ball = coll.gameObject.GetComponent<Ball>();
            if (ball && ball.BallType == DataMaster.BallType.Drop && !isTopWall)
            {
                GameMaster.getInstance.OnColExitDropBall(ball);
            }
        }
    }

    void Start()
    {
        
    }
}
