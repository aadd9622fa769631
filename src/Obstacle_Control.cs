/*
 * Moves one pooled road obstacle along its local z axis each frame. Its speed and direction depend
 * on the brake and speed button flags, the player's visible speed, the road surface and the
 * object's tag. Once it passes behind the player it is counted as overtaken, hidden, and a partner
 * pool clone is shown at a spawn point further down the road. Spawn points are chosen in Start
 * from the surface, and shared state comes from other scripts' static fields.
 */
using UnityEngine;

public class Obstacle_Control : MonoBehaviour 
{
	private float speed; //Speed of the obstacle
	private float s1;
	private float s2;
	private float s3;
	private float s4;
	private float from;
	private Vector3 dir; //Direction of the obstacle
	private int vanishLimit=-5; //Vanish limit of obstacle
	private bool startPoint = true; //Used to move the created obstacle into game screen
	private float maxX = 4f; //Max x value of the roadblock
	private float minX = -4f; //Min x value of the roadblock
	private bool speedButtonPressed;
	private bool breakButtonPressed;
	/// <summary>
	/// Static, so it is a single running total across every obstacle instance rather than per
	/// object.
	/// </summary>
	public static int overtakeCount = 0; //Used to count the number of cars overtaken
	/// <summary>
	/// Incremented alongside overtakeCount, but only when LevelTextScript.speedText exceeds 100 at
	/// the moment the obstacle is recycled.
	/// </summary>
	public static int highSpeedOvertakeCount;
	private Vector3 positions;

	private Vector3 pos1, pos2, pos3, pos4, pos5, pos6, pos7, pos8, pos9; //Different obstacle positions

	//Object is started
	//Obstacle start position is set
	void Start () 
	{
		// Every obstacle's Start clears this shared flag, and Update moves nothing while it is
		// true.
		CarAccelScript.freezePlayer = false;
		from = Input.GetAxis("Vertical");
		// Mathf.Lerp clamps its t to [0,1], so once Time.time reaches 1 second z is exactly -15;
		// before that it blends from the vertical axis input.
		dir = new Vector3(0, 0, Mathf.Lerp(from, -15, Time.time));
		//Snow Surface
		if(GameControl.visibleSurface=="SnowSurface")
		{
			// Snow spawn points lie 20 units further ahead than the other surfaces' (110 to 155
			// versus 90 to 135), giving more room to react.
			pos1 = new Vector3(-0.5f, 1.5f, 110); 
			pos2 = new Vector3(3.8f, 1.5f, 125);
			pos3 = new Vector3(-3.2f, 1.5f, 140);
			pos4 = new Vector3(1.2f, 1.5f, 155);
		}
		//Grass or Sand Surface
		else
		{
			pos1 = new Vector3(-0.5f, 1.5f, 90); 
			pos2 = new Vector3(3.5f, 1.5f, 105);
			pos3 = new Vector3(-3.2f, 1.5f, 125);
			pos4 = new Vector3(1.2f, 1.5f, 135);
		}
	}

	double currentSpeed;
	float visibleSpeed;
	//Checks if game is paused, if not moves the obstacle
	void Update()
	{
		// Values are copied from other scripts each frame, so this object always acts on the
		// latest button and speed state.
		visibleSpeed = GameControl.visibleSpeed;
		currentSpeed = LevelTextScript.speedText;
		speedButtonPressed = SBHScript.speedButtonPressed;
		breakButtonPressed = SBHScript.breakButtonPressed;
		if(!CarAccelScript.freezePlayer)
		{
			// This condition fails in one case only: speed pressed while brake is not. That case
			// falls to the else branch at the bottom.
			if(breakButtonPressed || (!breakButtonPressed && !speedButtonPressed) || (breakButtonPressed && speedButtonPressed))
			{
				// The second clause already requires braking, so in practice this branch runs
				// whenever brake is pressed, with or without speed.
				if(breakButtonPressed || (breakButtonPressed && speedButtonPressed && GameControl.visibleSpeed>1))
				{
					startPoint = false;
					if(this.gameObject.tag == "obst1" || this.gameObject.tag == "obst2")
					{
						speed = 0.1f;	
					}
					if(this.gameObject.tag == "obst3" || this.gameObject.tag == "obst4" || this.gameObject.tag == "obst9")
					{
						speed = 0.2f;	
					}
					if(this.gameObject.tag == "obst5" || this.gameObject.tag == "obst6")
					{
						speed = 0.2f;	
					}
					if(this.gameObject.tag == "obst7" || this.gameObject.tag == "obst8")
					{
						speed = 0.25f;	
					}
					// Positive z moves the obstacle forward, pulling it away from a braking player
					// at a fixed small speed per tag. Tags not listed keep their previous speed.
					dir = new Vector3(0, 0, Mathf.Lerp(from, 15, Time.time));
				}
				else if (!breakButtonPressed && !speedButtonPressed)
				{
					// Rounding to two decimals decides the coasting case. For example, a visible
					// speed of 2.996 rounds to 3.0 and takes the faster branch below.
					double s = System.Math.Round (visibleSpeed, 2);
					if(s < 3)
					{
						if(this.gameObject.tag == "obst1" || this.gameObject.tag == "obst2")
						{
							speed = 0.1f;	
						}
						if(this.gameObject.tag == "obst3" || this.gameObject.tag == "obst4" || this.gameObject.tag == "obst9")
						{
							speed = 0.15f;	
						}
						if(this.gameObject.tag == "obst5" || this.gameObject.tag == "obst6")
						{
							speed = 0.2f;	
						}
						if(this.gameObject.tag == "obst7" || this.gameObject.tag == "obst8")
						{
							speed = 0.25f;	
						}
						dir = new Vector3(0, 0, Mathf.Lerp(from, 15, Time.time));
					}
					else
					{
						// Example: visible speed 10 gives obst1 a speed of 2.5 and obst3 a speed
						// of 2, moving toward the player because dir is -15 here.
						if(this.gameObject.tag == "obst1" || this.gameObject.tag == "obst2")
						{
							speed = visibleSpeed/4;	
						}
						if(this.gameObject.tag == "obst3" || this.gameObject.tag == "obst4" || this.gameObject.tag == "obst9")
						{
							speed = visibleSpeed/5;	
						}
						if(this.gameObject.tag == "obst5" || this.gameObject.tag == "obst6")
						{
							speed = visibleSpeed/4;	
						}
						if(this.gameObject.tag == "obst7" || this.gameObject.tag == "obst8")
						{
							speed = visibleSpeed/5;	
						}
						dir = new Vector3(0, 0, Mathf.Lerp(from, -15, Time.time));
					}
				}
			}
			else
			{
				// This branch is reached only when the player accelerates without braking, so
				// obstacles come toward the player at a share of the visible speed.
				dir = new Vector3(0, 0, Mathf.Lerp(from, -15, Time.time));
				startPoint = false;
				// Snow divisors are smaller, so at the same visible speed obstacles close in
				// faster. At speed 8, obst1 gets about 6.15 on snow against about 2.67 elsewhere.
				if(GameControl.visibleSurface=="SnowSurface")
				{
					if(this.gameObject.tag == "obst1" || this.gameObject.tag == "obst2")
					{
						speed = visibleSpeed/1.3f;	
					}
					else if(this.gameObject.tag == "obst3" || this.gameObject.tag == "obst4")
					{
						speed = visibleSpeed/1.6f;	
					}
					else if(this.gameObject.tag == "obst5" || this.gameObject.tag == "obst6")
					{
						speed = visibleSpeed/1.3f;	
					}
					else if(this.gameObject.tag == "obst7" || this.gameObject.tag == "obst8" || this.gameObject.tag == "obst9")
					{
						speed = visibleSpeed/1.6f;	
					}
					else
					{
						speed = visibleSpeed/1.6f;	
					}
				}
				else
				{
					if(this.gameObject.tag == "obst1" || this.gameObject.tag == "obst2")
					{
						speed = visibleSpeed/3;	
					}
					else if(this.gameObject.tag == "obst3" || this.gameObject.tag == "obst4" || this.gameObject.tag == "obst9")
					{
						speed = visibleSpeed/2.5f;	
					}
					else if(this.gameObject.tag == "obst5" || this.gameObject.tag == "obst6")
					{
						speed = visibleSpeed/2;	
					}
					else if(this.gameObject.tag == "obst7" || this.gameObject.tag == "obst8")
					{
						speed = visibleSpeed/2.5f;	
					}
					else
					{
						speed = visibleSpeed/3;	
					}
				}
			}
			//If game is started move obstacle into game screen before making it to move
			if(startPoint)
			{
				// Until the first brake or accelerate input clears startPoint, this overrides
				// every branch above and slides the obstacle in at a fifth of visible speed.
				dir = new Vector3(0, 0, Mathf.Lerp(from, -15, Time.time));
				speed = visibleSpeed/5;
			}
			//Move the obstcale in the direction of the speed vector 
			dir *= Time.deltaTime;
			transform.Translate(dir * speed);
			if(this.gameObject.tag == "obst1")
			{
				//Checks if the obstacle has reached vanish limit
				if(this.gameObject.transform.position.z < vanishLimit)
				{
					//Increase overtake count
					overtakeCount++;
					if(currentSpeed > 100)
					{
						highSpeedOvertakeCount++;
					}
					// This object is hidden and a different pooled clone is placed and shown, so
					// the number of visible obstacles stays the same.
					this.gameObject.SetActive(false);
					//Set position to be follwed by new gameObject created due to object pooling
					positions = pos4;
					//Clamp the x vale within max and min x value
					positions.x = Mathf.Clamp(positions.x, minX, maxX);
					//Send object pool obstacle to the set position
					ObstaclePoolingScript.obstClone5.transform.position = positions;
					ObstaclePoolingScript.obstClone5.SetActive(true);
				}
			}
			else if(this.gameObject.tag == "obst2")
			{
				// Each tag has a fixed partner clone and spawn point: obst2 to clone6 at pos3,
				// obst3 to clone7 at pos2, obst4 to clone8 at pos1, and obst5 through obst8 to
				// clones 1 through 4 at pos4 through pos1.
				if(this.gameObject.transform.position.z < vanishLimit)
				{
					overtakeCount++;
					if(currentSpeed > 100)
					{
						highSpeedOvertakeCount++;
					}
					this.gameObject.SetActive(false);
					positions = pos3;
					// Every spawn x set in Start lies within -4 and 4, so this clamp leaves those
					// positions unchanged.
					positions.x = Mathf.Clamp(positions.x, minX, maxX);
					ObstaclePoolingScript.obstClone6.transform.position = positions;
					ObstaclePoolingScript.obstClone6.SetActive(true);
				}
			}
			else if(this.gameObject.tag == "obst3")
			{
				if(this.gameObject.transform.position.z < vanishLimit)
				{
					overtakeCount++;
					if(currentSpeed > 100)
					{
						highSpeedOvertakeCount++;
					}
					this.gameObject.SetActive(false);
					positions = pos2;
					positions.x = Mathf.Clamp(positions.x, minX, maxX);
					ObstaclePoolingScript.obstClone7.transform.position = positions;
					ObstaclePoolingScript.obstClone7.SetActive(true);
				}
			}
			else if(this.gameObject.tag == "obst4")
			{
				if(this.gameObject.transform.position.z < vanishLimit)
				{
					overtakeCount++;
					if(currentSpeed > 100)
					{
						highSpeedOvertakeCount++;
					}
					this.gameObject.SetActive(false);
					positions = pos1;
					positions.x = Mathf.Clamp(positions.x, minX, maxX);
					ObstaclePoolingScript.obstClone8.transform.position = positions;
					ObstaclePoolingScript.obstClone8.SetActive(true);
				}
			}
			else if(this.gameObject.tag == "obst5")
			{
				if(this.gameObject.transform.position.z < vanishLimit)
				{
					overtakeCount++;
					if(currentSpeed > 100)
					{
						highSpeedOvertakeCount++;
					}
					this.gameObject.SetActive(false);
					positions = pos4;
					positions.x = Mathf.Clamp(positions.x, minX, maxX);
					ObstaclePoolingScript.obstClone1.transform.position = positions;
					ObstaclePoolingScript.obstClone1.SetActive(true);
				}
			}
			else if(this.gameObject.tag == "obst6")
			{
				if(this.gameObject.transform.position.z < vanishLimit)
				{
					overtakeCount++;
					if(currentSpeed > 100)
					{
						highSpeedOvertakeCount++;
					}
					this.gameObject.SetActive(false);
					positions = pos3;
					positions.x = Mathf.Clamp(positions.x, minX, maxX);
					ObstaclePoolingScript.obstClone2.transform.position = positions;
					ObstaclePoolingScript.obstClone2.SetActive(true);
				}
			}
			else if(this.gameObject.tag == "obst7")
			{
				if(this.gameObject.transform.position.z < vanishLimit)
				{
					overtakeCount++;
					if(currentSpeed > 100)
					{
						highSpeedOvertakeCount++;
					}
					this.gameObject.SetActive(false);
					positions = pos2;
					positions.x = Mathf.Clamp(positions.x, minX, maxX);
					ObstaclePoolingScript.obstClone3.transform.position = positions;
					ObstaclePoolingScript.obstClone3.SetActive(true);
				}
			}
			else if(this.gameObject.tag == "obst8")
			{
				if(this.gameObject.transform.position.z < vanishLimit)
				{
					overtakeCount++;
					if(currentSpeed > 100)
					{
						highSpeedOvertakeCount++;
					}
					this.gameObject.SetActive(false);
					positions = pos1;
					positions.x = Mathf.Clamp(positions.x, minX, maxX);
					ObstaclePoolingScript.obstClone4.transform.position = positions;
					ObstaclePoolingScript.obstClone4.SetActive(true);
				}	
			}
		}
	}

}
