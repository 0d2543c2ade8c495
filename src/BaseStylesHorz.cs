using System.Collections.Generic;
using UnityEngine;

// ## This is a base class for BgStyle scripts
// ## This scripts creates a look up table (LUT) that sets the X Y positions for foreground items
// ## this has basic functions that can be called from inside another script
// ## creates lists for foreground items for x and y positions
// ##  example of a look up table
// |[int styleName]|  | startCol | startRow | charsRow[0] | rPath  | <<+ startCol | startRow | charName | rPath>>+
// |[int styleName]|  | startCol | startRow | charsRow[1] | rPath  | <<+ startCol | startRow | charName | rPath>>+
// |[int styleName]|  | startCol | startRow | charsRow[2] | rPath  | <<+ startCol | startRow | charName | rPath>>+
// |[int styleName]|  | startCol | startRow | charsRow[3] | rPath  | <<+ startCol | startRow | charName | rPath>>+
// |[int styleName]|  | startCol | startRow | charsRow[4] | rPath  | <<+ startCol | startRow | charName | rPath>>+

public class BaseStylesHorz
{
	//  ## this is implemented and take names of each style arrangment
	//  ## the values are then used as ids of the game items inside the look up table
	int styleName;

	/// <summary>
	/// One flat list per row 0 to 4, each entry taking four ints in the order startCol, startRow,
	/// charName, rPath.
	/// </summary>
	List <int> charsRow0 = new List<int>();
	List <int> charsRow1 = new List<int>();
	List <int> charsRow2 = new List<int>();
	List <int> charsRow3 = new List<int>();
	List <int> charsRow4 = new List<int>();

	//  ## this function stores the names for the style - for the whole look up table
	public void setStyleName(int name)
	{
		styleName = name;
	}
	//  ## this function returns the look up table number
	//  ## to qety from another script
	public int getStyleName()
	{
		return styleName;
	}
	//  ## this function adds the foreground items to the looku up table
	public void addChars(int startCol, int startRow, int charName, int charRpath)
	{
		int row = startRow;

		// The row is chosen by startRow; a row outside 0 to 4 matches no case and the item is
		// silently dropped.
		switch(row)
		{
		case 0:
			charsRow0.Add(startCol);
			charsRow0.Add(startRow);
			charsRow0.Add(charName);
			charsRow0.Add(charRpath);
			break;
		case 1:
			charsRow1.Add(startCol);
			charsRow1.Add(startRow);
			charsRow1.Add(charName);
			charsRow1.Add(charRpath);
			break;
		case 2:
			charsRow2.Add(startCol);
			charsRow2.Add(startRow);
			charsRow2.Add(charName);
			charsRow2.Add(charRpath);
			break;
		case 3:
			charsRow3.Add(startCol);
			charsRow3.Add(startRow);
			charsRow3.Add(charName);
			charsRow3.Add(charRpath);
			break;
		case 4:
			charsRow4.Add(startCol);
			charsRow4.Add(startRow);
			charsRow4.Add(charName);
			charsRow4.Add(charRpath);
			break;

		}

	}

	// ## this function returns the number of chars stored inside the given row of the look up table
	public int getNumChars(int rowNo)
	{
		int value=0;

		if(rowNo==0)
		{
			// Integer division by the four fields per entry, e.g. 12 ints in a row mean 3 items.
			value = charsRow0.Count/4;
		}
		else if(rowNo==1)
		{
			value = charsRow1.Count/4;
		}
		else if(rowNo==2)
		{
			value = charsRow2.Count/4;
		}
		else if(rowNo==3)
		{
			value = charsRow3.Count/4;
		}
		else if(rowNo==4)
		{
			value = charsRow4.Count/4;
		}

		// A row number outside 0 to 4 returns 0, so loops over it simply do nothing.
		return value;
	}

	// ## this function provides getters for the lookup table

	// ## this functions returns the values of the given row and id of the loopup table
	// ## the values consist - startCol, startRow, charName, rPath in the following row order
	public int[] getChars(int rowNo, int id)
	{
		// Only the first four slots are filled; values[4] is always 0, and a row outside 0 to 4
		// returns all zeros.
		int[] values = new int[5];
		int idx =0;
		
		// Each item occupies four ints, so item id 2 starts at list index 8.
		idx = (id*4);

		switch(rowNo)
		{
		case 0:
			values[0] = charsRow0[idx+0];
			values[1] = charsRow0[idx+1];
			values[2] = charsRow0[idx+2];
			values[3] = charsRow0[idx+3];
			break;
		case 1:
			values[0] = charsRow1[idx+0];
			values[1] = charsRow1[idx+1];
			values[2] = charsRow1[idx+2];
			values[3] = charsRow1[idx+3];
			break;
		case 2:
			values[0] = charsRow2[idx+0];
			values[1] = charsRow2[idx+1];
			values[2] = charsRow2[idx+2];
			values[3] = charsRow2[idx+3];
			break;
		case 3:
			values[0] = charsRow3[idx+0];
			values[1] = charsRow3[idx+1];
			values[2] = charsRow3[idx+2];
			values[3] = charsRow3[idx+3];
			break;
		case 4:
			values[0] = charsRow4[idx+0];
			values[1] = charsRow4[idx+1];
			values[2] = charsRow4[idx+2];
			values[3] = charsRow4[idx+3];
			break;
		}
		return values;
	}

	// ## this functions gets the charName with the smallest col in the look up table
	public int getFirstCharName()
	{
		int[] values = new int[4];
		int col =0;
		int row =0;
		int name =0;
		int path =0;
		int numChars =0;

		// Starting at 100 assumes every startCol is below 100; if none is, 0 is returned. On equal
		// columns the first item met, scanning rows 0 to 4, wins.
		int minCol =100;
		int minName =0;

		//this is a loop for the whole list
		for (int j=0; j<5; j++)
		{
			numChars = getNumChars(j);
			for( int i=0; i<numChars; i++)
			{
				values = getChars(j, i);
				col = values[0];
				row = values[1];
				name = values[2];
				path = values[3];

				//looking for smallest col where the element is visible in the first view
				if(col<minCol)
				{
					minCol = col;
					minName = name;
				}
			}

		}

		return minName;
	}


	// ## this functions gets the charName with the largest col in the look up table
	public int getLastCharName()
	{
		int[] values = new int[4];
		int col =0;
		int row =0;
		int name =0;
		int path =0;
		int numChars =0;

		// Starting at 0 means items in column 0 can never be picked and an empty table returns 0.
		// On equal columns the first item met, scanning rows 0 to 4, wins.
		int maxCol =0;
		int maxName =0;

		//this is a loop for the whole list

		for (int j=0; j<5; j++)
		{
			numChars = getNumChars(j);
			for( int i=0; i<numChars; i++)
			{
				values = getChars(j, i);
				col = values[0];
				row = values[1];
				name = values[2];
				path = values[3];

				//looking for largest col where the element is visible in the first view
				if(col>maxCol)
				{
					maxCol = col;
					maxName = name;
				}
			}

		}
	
		return maxName;
	}

	// ## this function clears the content of the lists and sets them to null
	public void nullObjects()
	{

		// Each row is checked separately so a second call, or rows already null, cause no
		// exception.
		if (charsRow0 != null)
		{
			charsRow0.Clear();
			charsRow0 = null;
		}
		if (charsRow1 != null)
		{
			charsRow1.Clear();
			charsRow1 = null;
		}
		if (charsRow2 != null)
		{
			charsRow2.Clear();
			charsRow2 = null;
		}
		if (charsRow3 != null)
		{
			charsRow3.Clear();
			charsRow3 = null;
		}
		if (charsRow4 != null)
		{
			charsRow4.Clear();
			charsRow4 = null;
		}

	}

}
