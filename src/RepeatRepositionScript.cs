/*
 * Moves its own object along its local forward axis each frame and recycles two paired objects so
 * the roadside loops. An object named streetlight1 to streetlight4 sends each copy back to z 50
 * once its z rounds to -1, on the left at x -6 for streetlight1 and streetlight2 and on the right
 * at x 6 for the others. Any other object treats the pair as alternating grills, each enabling the
 * other once it passes z 0 and parked disabled at z 75.25 after passing -71. All movement stops
 * while CarAccelScript.collisionOccure is set.
 */
using UnityEngine;

public class RepeatRepositionScript : MonoBehaviour
{
    Vector3 position;
    public GameObject firstGrill;
    public GameObject secondgrill;
    void Start()
    {
        if (this.gameObject.name == "streetlight1" || this.gameObject.name == "streetlight2" || this.gameObject.name == "streetlight3" || this.gameObject.name == "streetlight4"){

			if(this.gameObject.name == "streetlight1" || this.gameObject.name == "streetlight2"){
				position = new Vector3(-6.0f,0.0f,50.0f);
			} else{
				position = new Vector3(6.0f,0.0f,50.0f);
			}

        }else{
			position = new Vector3(0.0f,0.0f,75.25f);
			// Only secondgrill is parked ahead at start; firstGrill keeps its scene position.
			secondgrill.transform.position = position;
        }
       
    }

	void Update () {
        if (this.gameObject.name == "streetlight1" || this.gameObject.name == "streetlight2" || this.gameObject.name == "streetlight3" || this.gameObject.name == "streetlight4")
        {
            // Rounding gives a window instead of one exact value: a z of -0.7 rounds to -1 and
            // resets, while -1.6 rounds to -2 and does not.
            if (Mathf.Round(firstGrill.transform.position.z) == -1.0f)
            {
                firstGrill.transform.position = position;
            }

            if (Mathf.Round(secondgrill.transform.position.z) == -1.0f)
            {
                secondgrill.transform.position = position;
            }

        }
        else
        {
            if (firstGrill.transform.position.z < 0.0f)
            {
                secondgrill.SetActive(true);
            }

            if (firstGrill.transform.position.z < -71.0f)
            {

                firstGrill.transform.position = position;
                firstGrill.SetActive(false);

            }

            if (secondgrill.transform.position.z < 0.0f)
            {
                firstGrill.SetActive(true);
            }

            if (secondgrill.transform.position.z < -71.0f)
            {
                secondgrill.transform.position = position;
                secondgrill.SetActive(false);
            }
        }

        if (!CarAccelScript.collisionOccure)
        {
			// At visibleSpeed 2 and 60 frames per second, this moves 2 × 5 / 60 ≈ 0.167 units per
			// frame.
			transform.Translate(Vector3.forward * GameControl.visibleSpeed * Time.deltaTime * 5);
        }
			
    }
}
