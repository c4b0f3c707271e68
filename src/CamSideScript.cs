/*
 * Moves this sprite once, in Start, onto the chosen edge or corner of an orthographic camera's
 * view. The vertical half extent is orthographicSize and the horizontal one is aspect times that.
 * x adds the inspector xOffset, y adds half the sprite's height, and the axis the edge does not
 * name keeps its current value.
 */
using UnityEngine;

public class CamSideScript : MonoBehaviour
{
    public Camera mycam;
    public enum ScreenEdge { LEFT, RIGHT, TOP, BOTTOM, TOPLEFT, TOPRIGHT, BOTTOMRIGHT, BOTTOMLEFT
};
    public ScreenEdge screenEdge;
    public float yOffset, xOffset;

    private void Start()
    {
        //Get the Objects Height for y-offset
        yOffset = GetComponent<SpriteRenderer>().bounds.size.y / 2;

        //Get Current position
        Vector3 position = transform.position;

        //Get Cam if null
        if (mycam == null)
        {
            mycam = Camera.main;
        }

        // Edges are measured from world origin, so they match the screen only while the camera is
        // centred at x and y zero. For example, orthographicSize 5 and aspect 1.6 put RIGHT at x =
        // 8 plus xOffset, and an unlisted value leaves the position unchanged.
        switch (screenEdge)
        {
            case ScreenEdge.RIGHT:
                position.x = mycam.aspect * mycam.orthographicSize + xOffset;
                position.y = transform.position.y;
                break;
            case ScreenEdge.TOP:
                position.y = mycam.orthographicSize + yOffset;
                position.x = transform.position.x;
                break;
            case ScreenEdge.LEFT:
                position.x = -mycam.aspect * mycam.orthographicSize + xOffset;
                position.y = transform.position.y;
                break;
            case ScreenEdge.BOTTOM:
                position.y = -mycam.orthographicSize + yOffset;
                position.x = transform.position.x;
                break;
            case ScreenEdge.TOPLEFT:
                position.x = -mycam.aspect * mycam.orthographicSize + xOffset;
                position.y = mycam.orthographicSize + yOffset;
                break;
            case ScreenEdge.TOPRIGHT:
                position.x = mycam.aspect * mycam.orthographicSize + xOffset;
                position.y = mycam.orthographicSize + yOffset;
                break;
            case ScreenEdge.BOTTOMLEFT:
                position.x = -mycam.aspect * mycam.orthographicSize + xOffset;
                position.y = -mycam.orthographicSize + yOffset;
                break;
            case ScreenEdge.BOTTOMRIGHT:
                position.x = mycam.aspect * mycam.orthographicSize + xOffset;
                position.y = -mycam.orthographicSize + yOffset;
                break;
            default:
                break;
        }

        transform.position = position;
    }
}
