/*
 * Gives one script roles chosen by independent flags. With none set, the object flies forward at
 * 40 units a second and is destroyed after 10 seconds. A blast effect is destroyed after 2
 * seconds, an arrow keeps facing the object named "Destination", and the main camera can shake.
 */
using UnityEngine;

public class jetPlane : MonoBehaviour {
    public bool isBlastEffect = false;
    public bool isArrow = false;
    public bool isMainCamera = false;
    GameObject destination;

    void  Start (){
        if(!isBlastEffect && !isArrow && !isMainCamera)
            Destroy(gameObject,10);

        if(isBlastEffect)
            Destroy(gameObject, 2f);

        if(isArrow)
            destination = GameObject.Find("Destination");
    }


    void  Update (){
        if(!isBlastEffect && !isArrow && !isMainCamera)
            transform.Translate(Vector3.forward * Time.deltaTime * 40f);
        
        if(isArrow)
            transform.LookAt(destination.transform);

        if(isMainCamera)
        {
            if (shake_intensity > 0){
                // Each shake frame jitters position within a sphere of radius shake_intensity, and
                // adds up to 0.2 times the intensity, either sign, to every component of the
                // stored rotation.
                transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
                transform.rotation = new Quaternion(
                originRotation.x + Random.Range (-shake_intensity,shake_intensity)*.2f,
                originRotation.y + Random.Range (-shake_intensity,shake_intensity)*.2f,
                originRotation.z + Random.Range (-shake_intensity,shake_intensity)*.2f,
                originRotation.w + Random.Range (-shake_intensity,shake_intensity)*.2f);
                shake_intensity -= shake_decay;

            }
            else
            {
                if(!GetComponent<SmoothFollow>().enabled)
                    GetComponent<SmoothFollow>().enabled = true;
            }
        }

    }
    
    Vector3 originPosition;
    Quaternion originRotation;
    public float shake_decay;
    public float shake_intensity;



    /// <summary>
    /// Pauses SmoothFollow and records the pose. Intensity 0.1 falls by 0.02 each frame, so the
    /// shake lasts about five frames before Update turns SmoothFollow back on.
    /// </summary>
    public void ShakeCamera()
    {
        GetComponent<SmoothFollow>().enabled = false;
        originPosition = transform.position;
        originRotation = transform.rotation;
        shake_intensity = .1f;
        shake_decay = 0.02f; 
    }
}
