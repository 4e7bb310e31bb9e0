using UnityEngine;

/// <summary>
/// Scrolls two stacked background containers opposite to the player's vertical motion and leapfrogs
/// one above or below the other, swapping its texture, so the backdrop never shows a gap.
/// </summary>
public class BackGround : MonoBehaviour 
{

		private 		Player						player;
		private			float						moveDericiton;//movespeed
		public			Texture2D[]					backgroundtextures;//stored background map
		public			Transform					backGround0;//background container
		public			Transform					backGround1;//background containe
		public			GameData					gamedata;
		/// <summary>
		/// Index into backgroundtextures for the next map to show; it runs one ahead of the lower
		/// mesh after InitBackground.
		/// </summary>
		private 		int							circulesum = 0;//Background number
		public			MeshRenderer				mesh0;//the first mash of the  background
		public			MeshRenderer				mesh1;//the second mesh of the background
		private 		Vector3						distancemove;//background mesh distances
		private 		string[]					cloundElement;//clouds being sotred
		private 		string[]					meteorElement;//meteorite being stored
		private			Transform					element;//background elements
	
		void Awake ()
		{		player =GameObject.FindWithTag("Player").GetComponent<Player>();
				InitBackground();//initialize background
		}

		void Start () {
		
		}
	// Update is called once per frame
		void Update () {
				// Frozen while dead or paused so the backdrop does not drift behind the pause or
				// revival UI.
				if(player.isdead||player.isPause)//stop moving the background when player is dead or paused
				{
						return;
				}
				BackGroundMove();
		}
        /// <summary>
        /// Background elements moves
        /// </summary>
        /// <param name="moveDericiton">player moving speed</param>
		private	 void BackGroundElementsMove(Vector3 moveDericiton)
		{
				// Child count of two or more means something besides the mesh is attached; a lone
				// child is taken to be the mesh itself.
				if(backGround0.childCount>=2)//there are some background elments (clouds or meteorite) in the scene
				{
					 for(int num0=0;num0<backGround0.childCount;num0++)
					 {
							element = backGround0.GetChild(num0);
							// The mesh moves with its container already, and popcorn is skipped so
							// it keeps its own position.
							if(element.name!="mesh"&&element.name!="Stars_popcorn")//exclude the mesh and popcorms in case popcorms disappear
							{
									element.Translate(moveDericiton);//element move
							}
					
					}
				}
				if(backGround1.childCount>=2)
				{
						for(int num1=0;num1<backGround1.childCount;num1++)
						{
								element = backGround1.GetChild(num1);
								if(element.name!="mesh1"&&element.name!="Stars_popcorn")
								{
										element.Translate(moveDericiton);
								}
					
						}
				}
		}

        /// <summary>
        /// background Move
        /// </summary>
		private  void BackGroundMove()
		{
				// Sign is flipped so that climbing (positive y speed) scrolls the backdrop
				// downward.
				moveDericiton = -player.moveDirection.y * Time.smoothDeltaTime;//the moving speed of player
				BackGroundElementsMove(Vector3.up*moveDericiton);//clouds and meteorites move with the player
				backGround0.Translate(Vector3.up*moveDericiton*0.01f);//recalculated moving speed to make the background mesh move back
				backGround1.Translate(Vector3.up*moveDericiton*0.01f);
				// Both containers below 7 means the upper one is in view, so the lower one is
				// moved above it with the next texture.
				if(backGround0.localPosition.y<7.0f&&backGround1.localPosition.y<7.0f)//the scene has moved to a manet
				{
						// Caps the index so circulesum++ below never goes past 5, read as 4, the last
						// slot of a five-texture array; once the top map is reached the first level is
						// counted as passed.
						if(circulesum >= 4)
						{
								circulesum = 4;
								if(gamedata.GameLevel==0)
								{
										gamedata.GameLevel++;
								}
								
						}
		
						if(backGround0.localPosition.y<backGround1.localPosition.y)//change the background map
						{		
								circulesum++;
								mesh0.material.mainTexture = backgroundtextures[circulesum>=4?4:circulesum];
								// Offset is half of each mesh length, less a small overlap: two
								// 60-long maps give (60+60)*0.5-0.23 = 59.77, a 60 and a 30 give
								// 44.77.
								distancemove = new Vector3(0,(BackGroundLocaleScale(mesh0.transform)+BackGroundLocaleScale(mesh1.transform))*0.5f-0.23f,0);//the distance meet continicty of maps
								backGround0.localPosition = backGround1.localPosition+distancemove;
								Debug.Log(backgroundtextures[circulesum>=4?4:circulesum].name);
						   
						}
						else
						{
								circulesum++;
								mesh1.material.mainTexture = backgroundtextures[circulesum>=4?4:circulesum];
								distancemove = new Vector3(0,(BackGroundLocaleScale(mesh0.transform)+BackGroundLocaleScale(mesh1.transform))*0.5f-0.23f,0);//the distance meet continicty of maps
								backGround1.localPosition = backGround0.localPosition+distancemove;
								
						}
                        // Stored so a later InitBackground at GameLevel 0 can resume from this
                        // map.
                        gamedata.BackgroundCirculeNum = circulesum;//record the map background number
				
				}
				// Both above 25 means the player is falling back, so the upper container is moved
				// below the lower with the previous texture.
				if(backGround0.localPosition.y>25.0f&&backGround1.localPosition.y>25.0f)//go back game scene
				{
						// Reset to 5 before the decrement so the index wraps to 4 instead of going
						// to -1.
						if(circulesum <=0)
						{
								circulesum = 5;
						}
						
						if(backGround0.localPosition.y<backGround1.localPosition.y)
						{
								circulesum--;
								mesh1.material.mainTexture = backgroundtextures[circulesum>=1?circulesum-1:4];
								distancemove = new Vector3(0,(BackGroundLocaleScale(mesh0.transform)+BackGroundLocaleScale(mesh1.transform))*0.5f-0.23f,0);//the distance meet continicty of maps
								backGround1.localPosition = backGround0.localPosition-distancemove;

						}
						else
						{
								circulesum--;
								mesh0.material.mainTexture = backgroundtextures[circulesum>=1?circulesum-1:4];
								distancemove = new Vector3(0,(BackGroundLocaleScale(mesh0.transform)+BackGroundLocaleScale(mesh1.transform))*0.5f-0.23f,0);//the distance meet continicty of maps
								backGround0.localPosition = backGround1.localPosition-distancemove;
								
						}
                        gamedata.BackgroundCirculeNum = circulesum;//record the map background number
				
				}
		  
		}

        /// <summary>
        /// Meshes length
        /// </summary>
		private float BackGroundLocaleScale(Transform meshTranform)
		{  
				string reString = meshTranform.renderer.material.mainTexture.name;
			    float length = 0f;
				switch(reString)
				{
						case "map_001":
										meshTranform.localScale = new Vector3(12f,1f,60f);
										length = 60;
										break;
						case "map_002":
						                meshTranform.localScale = new Vector3(12f,1f,60f);
						                length =60;
						                break;
						case "map_003":
						                meshTranform.localScale = new Vector3(12f,1f,60f);
						                length =60;
						                break;
						case "map_004":
						                meshTranform.localScale = new Vector3(12f,1f,60f);
						                length = 60;
						                 break;
						case "map_005":
						                meshTranform.localScale = new Vector3(12f,1f,30f);
						                length = 30;
						                break;
	            }
				return length;
		}

        /// <summary>
        /// initialize the background
        /// </summary>
		private void InitBackground()
		{  
				// At level 0 the saved map index is reused; at later levels the start map is
				// random.
				if(gamedata.GameLevel == 0)//it's the first map background
				{
						circulesum = gamedata.BackgroundCirculeNum;
				}
				else
				{
						// Random.Range with ints excludes the upper bound, so this yields 0 to 4.
						circulesum = Random.Range (0,5);
				}
				// Both indices are capped at 4 so a start value of 4 shows the last map on both
				// meshes.
				mesh0.material.mainTexture = backgroundtextures[circulesum>=4?4:circulesum];
				mesh1.material.mainTexture = backgroundtextures[(circulesum+1)>=4?4:circulesum+1];
		
				distancemove = new Vector3(0,(BackGroundLocaleScale(mesh0.transform)+BackGroundLocaleScale(mesh1.transform))*0.5f-0.23f,0);
				Debug.Log(distancemove);
				// Places the lower mesh so its bottom edge sits at y = -7; for a 60-long map this
				// is 60*0.5-7 = 23.
				backGround0.localPosition = new Vector3(0,BackGroundLocaleScale(mesh0.transform)*0.5f-7,0);
				backGround1.localPosition = backGround0.localPosition+distancemove;
				// Advanced so the first swap in BackGroundMove loads the map after the upper one.
				circulesum++;
		}
}
