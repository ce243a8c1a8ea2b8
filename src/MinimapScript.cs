/*
 * Draws a minimap in the top-left corner on each GUI call: a background square, the player car
 * icon rotated to the car's heading, and a parking-area marker. World x and z from 0 to 50 map
 * onto the map's side, with z flipped because GUI y grows downward.
 */
using UnityEngine;

public class MinimapScript : MonoBehaviour
{
	public GameObject playerCar;
	public GameObject parkingArea;
	public Texture2D background_minimap;
	public Texture2D carTexture;
	public Texture2D parkingTexture;
	private Vector2 mapCenter;
	public float mapSize = 50;
	
	public virtual void Start()
	{
		// Scaled only once here, so the map side follows screen height; mapCenter then puts the
		// map's top-left corner at (0,0).
		mapSize = this.GetValue(mapSize);
		mapCenter = new Vector2(mapSize / 2, mapSize / 2);
	}
	
	public virtual void OnGUI()
	{
		GUI.DrawTexture(new Rect(mapCenter.x - mapSize / 2, mapCenter.y - mapSize / 2, mapSize, mapSize), this.background_minimap);
		
		Vector3 worldCenter = new Vector3(25, 0, 25);
		
		Vector3 pos = this.playerCar.transform.position;
		
		float x = pos.x;
		float y = pos.z;
		
		// Example with mapSize 50: a car at x=10, z=40 is drawn at (10, 10).
		x = x * mapSize / 50;
		y = mapSize - (y * mapSize / 50);
		
		Matrix4x4 matrixBackup = GUI.matrix;
		
		// The rotation applies to all later GUI drawing until the matrix is restored, so the
		// backup is put back before the parking marker is drawn.
		GUIUtility.RotateAroundPivot(this.playerCar.transform.rotation.eulerAngles.y, new Vector2(x, y));
		
		GUI.DrawTexture(new Rect(x - this.GetValue(12), y - this.GetValue(12), this.GetValue(24), this.GetValue(24)), carTexture);
		GUI.matrix = matrixBackup;
		
		//Parking Area Calculations
		
		Vector3 parkPos = this.parkingArea.transform.position;
		
		// Pulls the marker in 1 world unit at a time until it lies within half the map's size of the
		// centre, so a distant spot stays at the map edge.
		while(Vector3.Distance(parkPos, worldCenter) * mapSize / 50 > mapSize / 2)
		{
			parkPos = Vector3.MoveTowards(parkPos, worldCenter, 1);
			
		}
		
		// The marker is placed in polar form around worldCenter. The angle comes from Atan2(dx,
		// dz), shifted by -270 degrees and by the parking area's own yaw. It is then converted
		// back, scaled to map units and offset from mapCenter.
		float Radius = Vector3.Distance(worldCenter, parkPos);
		
		float dx = worldCenter.x - parkPos.x;
		
		float dz = worldCenter.z - parkPos.z;
		
		float theta = Mathf.Atan2(dx, dz) * Mathf.Rad2Deg;
		
		float parkingAngle = theta - 270 - parkingArea.transform.rotation.eulerAngles.y;
		
		float xCoord = Radius * Mathf.Cos(parkingAngle * Mathf.Deg2Rad);
		
		float yCoord = Radius * Mathf.Sin(parkingAngle * Mathf.Deg2Rad);
		
		xCoord = xCoord * mapSize / 50;
		yCoord = yCoord * mapSize / 50;
		
		GUI.DrawTexture(new Rect(mapCenter.x + xCoord - this.GetValue(10), mapCenter.y + yCoord - this.GetValue(10), this.GetValue(20), this.GetValue(20)), parkingTexture);
	}
	
	public virtual float GetValue( float v)
	{
		return v * Screen.height / 640.0f;
	}
	
	
	public virtual void Main()
	{
	}
}
