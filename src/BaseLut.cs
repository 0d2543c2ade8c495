using System.Collections.Generic;
using UnityEngine;

// ## This is a base class for BgLut scripts
// ## This scripts creates a look up table (LUT) that sets the X Y positions for foreground items
// ## this has basic functions that can be called from inside another script
// ##  example of a look up table
// ## | [int bendName] | posX0 | posY0 | posX1 | PosY1 | PosX1 | PosY1 |

public class BaseLut
{
	// ## this sets the LUT name so that it can be called by name from another script
	int lutName;
	
	// ## this List variable stores all the x and y positions of the game item
	List <float> positions = new List<float>();

	// ## this function sets the name of the look up table
	public void setLutName(int name)
	{
		lutName = name;
	}

	// ## this function returns the value or name of the look up table
	// ## to refer to it from another script
	public int getLutName()
	{
		return lutName;
	}

	// ## this function adds values for x and y positions of a game object
	public void addVal(float x, float y)
	{
		// X and Y are stored interleaved in one list, so entry n lives at indexes 2n and 2n+1;
		// they must always be added as a pair.
		positions.Add(x);
		positions.Add(y);
	}

	//this function returns the number of X and Y positions stored inside
	// the look up table
	public int getNumVal()
	{
		int val =0;
		// Integer division counts complete pairs, e.g. 18 stored floats give 9 positions.
		val = positions.Count/2;
		return val;
	}

	// ## this function returns X positions from the list
	public float getX(int id)
	{
		float val =0;
		// id is a position index, not a list index; id 3 reads list index 6 for X.
		int idx = id*2;
		val = positions[idx+0];
		return val;
	}

	// ## this function returns Y positions from the list
	public float getY(int id)
	{
		float val =0;
		int idx = id*2;
		// Y sits right after its X, e.g. id 3 reads list index 7.
		val = positions[idx+1];
		return val;
	}

	// ## this function clears the content of the list and sets it to null
	public void nullObjects()
	{
		if (positions != null)
		{
			positions.Clear();
			// After this the table is unusable: any further add or get call on this object
			// dereferences a null list.
			positions = null;
		}
	}
}
