using UnityEngine;

public class GameTileStandard : GameTileBase
{
	
	//current level these coords belong to
	protected 	Vector2 	properIndex;	//target coordinates
	
	protected 	Playfield 	properPlayfield;  //playfield this tile should appear within
	
	
	
	public GameTileStandard(Vector2 _properIndex, Playfield _properPlayfield) : base(TileTypeEnum.Picture)
	{
		properIndex					= _properIndex;
		type						= TileTypeEnum.Picture;
		
		//store playfield
		properPlayfield				= _properPlayfield;
				
		//set uvs
		UvSetup();
		
		// Vector2.ToString writes "(x, y)", giving names like "Picture_(2.0, 3.0)" that the save
		// constructor splits on "_(,)" to get x at index 1 and y at index 2.
		tileObject.name = Type + "_" + properIndex.ToString();

	}
	
	
	public GameTileStandard(GameTileSaveData _tileData, Playfield _properPlayfield) : base(_tileData)
	{
		//parse the gamedata for the properIndex
		char[] delim = "_(,)".ToCharArray();
		string[] splitString = _tileData.Name.Split(delim, System.StringSplitOptions.RemoveEmptyEntries);
		tileObject.name = _tileData.Name;

		properPlayfield = _properPlayfield;
	
		float tempFloat;
		if (float.TryParse(splitString[1], out tempFloat))
		{
			properIndex.x = tempFloat;
		}
		if (float.TryParse(splitString[2], out tempFloat))
		{
			properIndex.y = tempFloat;
		}
		
		UvSetup();
	}
	

	
	//getters/setters
	public Vector2 ProperIndex{get{return properIndex;} set{properIndex = value;}}
	public Playfield ProperPlayfield{get{return properPlayfield;} set{properPlayfield = value;}}
	
	//takes a string and extracts the proper index information from it
	public static Vector2 GetProperIndexFromNameString(string _name)
	{
		Vector2 properIndex = new Vector2();
				
		
		float tempFloat = -1;
		
		//parse the gamedata for the properIndex
		char[] delim = "_(,)".ToCharArray();
		string[] splitString = _name.Split(delim, System.StringSplitOptions.RemoveEmptyEntries);
		
		if (float.TryParse(splitString[1], out tempFloat))
		{
			properIndex.x = tempFloat;
		}
		if (float.TryParse(splitString[2], out tempFloat))
		{
			properIndex.y = tempFloat;
		}
		
		
		return properIndex;
	}


	public override void OnMoveComplete( bool _bShrink)
	{

		
		//From base class
		base.OnMoveComplete(_bShrink);
		
		//check for image completion
		//if tile is in correct place play puzzle complete checks

		//if last move was in right place, check for puzzle completion
		if (currentIndex == properIndex)
		{
			Vector3 tileLocalPos = TileObject.transform.localPosition;
			
			myPlayfield.CheckForPlayFieldCompletion(tileLocalPos);
		}
	}
	
	public override void OnRefusedMove(DirectionEnum _refusedDirection)
	{
		base.OnRefusedMove(_refusedDirection);	//for particle behavior
	}
	
	public void UvSetup()
	{
		Mesh mesh = TileObject.GetComponent<MeshFilter>().mesh;
		Vector2[] uvs = new Vector2[mesh.vertices.Length];
		
		// Only the first four vertices get UVs, matching a quad mesh; any extra vertices keep
		// (0,0).
		for (int i = 0; i < 4; ++i)
		{
			// Vertex i takes x offset 1 for even i and 0 for odd, and y offset 1 for i 0 and 1,
			// else 0. With a grid width of 4 and index (1,2), vertex 0 maps to (0.5, 0.75).
			uvs[i].x = (properIndex.x + (1 - (i % 2))) / properPlayfield.GridSize.x;
			// Both axes are divided by GridSize.x, so this slicing assumes a square grid.
			uvs[i].y = (properIndex.y + (1 - (i / 2))) / properPlayfield.GridSize.x;
		}
		// assign uvs to mesh
		mesh.uv = uvs;
	}
	
	//Returns whether this tile is in its correct position
	public bool IsInProperLocation()
	{
		return currentIndex == properIndex;
	}
	
}
