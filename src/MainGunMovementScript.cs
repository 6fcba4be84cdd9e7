/*
 * Turns the gun about the vertical axis while turnLeft or turnRight has set a moving state;
 * defaultState and the other states leave it still.
 */
using UnityEngine;

public class MainGunMovementScript : MonoBehaviour {

    public enum GunState
    {
        defaultState,
        moveLeft,
        moveRight,
        moveUp,
        moveDown
    }
    
    public float rotateSpeed;
    GunState buttonClick;
    public GameObject gunBarrelObj;
    public static MainGunMovementScript instance;
    int index;
    void Start() {
        instance = this;
        // Starts from the current yaw so the first turn does not jump. Each frame then adds
        // rotateSpeed times deltaTime, for example 30 times 0.5 s gives 15 degrees.
        offset_Y = transform.eulerAngles.y;
    }   

    
    void Update() {
        switch (buttonClick)
        {
            case GunState.defaultState:
                break;

            case GunState.moveLeft:
                offset_Y -= (rotateSpeed * Time.deltaTime);
                // Writing (0, yaw, 0) resets any X or Z tilt to zero.
                transform.eulerAngles = new Vector3(0, offset_Y, 0);
                break;

            case GunState.moveRight:
                offset_Y += (rotateSpeed * Time.deltaTime);
                transform.eulerAngles = new Vector3(0, offset_Y, 0);
                break;

          
        }
       
    }

    float offset_Y;
    float offset_X;
    
    public void defaultState()
    {
        buttonClick = GunState.defaultState;
    }

    public void turnLeft()
    {
        buttonClick = GunState.moveLeft;
    }

    public void turnRight()
    {
        buttonClick = GunState.moveRight;
    }

}
