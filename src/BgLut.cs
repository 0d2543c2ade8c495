using UnityEngine;

// ## this scripts creates a look up table (LUT) that sets the X Y positions for foreground items
// ##  example of a look up table
// ## | [int bendName] | posX0 | posY0 | posX1 | PosY1 | PosX1 | PosY1 |

public class BgLut
{
	// ## keeps the total number of Lut
	int TotalnoOfLut = 50;

	//## LUT - this sets the X Y positions for foreground items
	// | [int bendName] | posX0 | posY0 | posX1 | PosY1 | PosX1 | PosY1 |
	//## This is a look up table (LUT) that determins the X and Y position of the foreground items
	public BaseLut [] BgLutObj;
	
	// ## initialises the look up tables
	public void initBgLut () {
	
		//## Each Bend is called a look up table (LUT)
		//## e.g. BgLutObj[6]... means 6'th LookUp Table with name =6
		//## so, each Bend has 9 foreground items

		BgLutObj = new BaseLut[TotalnoOfLut];

		//## creating new object of the class - one for each Bend or LUT
		for(int i=0; i< TotalnoOfLut ; i++)
		{
			// Every slot gets a table, including indexes never filled below; those stay empty with
			// lutName 0 and report 0 positions.
			BgLutObj[i] = new BaseLut();
		}

		//------------- the Look Up Tables - starts - here-------------------//

		//## The LUT or Bend starts here
		//## sine and cosine functions are used to create the patterns

		int idx, numCell;
		// th multiplies the cell index inside Sin or Cos, so it sets how fast the curve oscillates
		// along the bend.
		float th=0;

		// ## for this LUT name table 0 is selected, so X & Y feed into 0th table
		BgLutObj[0].setLutName(0);

		// ## set the no of cells for the Bend or LUT
		numCell = 9;

		// ## sets the Angle to rotate X & Y positions by
		th = (1.57f);
		
		//## sets the starting position for the Bend - the position means first element's X
		idx = -2;

		//## this loop sets the cells and positions in the bend - this should be same as numCell
		for( int i=0; i< numCell; i++)
		{
			// ## set the position of the game object by using the X & Y Feedback construct
			float scale = 1.5f*idx;
			// posX is only the sine input; the stored X is the scaled offset, from 1.5 × -2 = -3
			// up to 1.5 × 6 = 9 for the 9 cells.
			float posX = i;
			float posY = 1*(Mathf.Sin(posX*th ));

			// Argument order is X then Y, so scale becomes X and the sine value becomes Y.
			BgLutObj[0].addVal(scale,posY);

			idx++;
		}



		BgLutObj[1].setLutName(1);
		numCell = 9;
		th = (0.3f);
		idx = -2;

		for( int i=0; i< numCell; i++)
		{
			// Spacing of 2 from idx -2 gives X values -4, -2, 0 up to 12 across the 9 cells.
			float scale = 2*idx;
			float posX = i;
			float posY = 3*(Mathf.Sin(posX*th ));
			
			BgLutObj[1].addVal(scale,posY);
			
			idx++;
		}


		BgLutObj[2].setLutName(2);
		numCell = 9;
		th = (0.6f);
		idx = -2;

		for( int i=0; i< numCell; i++)
		{
			float scale = 2*idx;
			float posX = i;
			float posY = 3*(Mathf.Sin(posX*th ));
			
			BgLutObj[2].addVal(scale,posY);
			
			idx++;
		}


		BgLutObj[3].setLutName(3);
		numCell = 9;
		// With th 0, Cos is always 1, so this bend is a flat line at Y = 2.
		th = (0);
		idx = -2;

		for( int i=0; i< numCell; i++)
		{
			float scale = 2*idx;
			float posX = i;
			float posY = 2*(Mathf.Cos(posX*th ));
			
			BgLutObj[3].addVal(scale,posY);
			
			idx++;
		}
		
		BgLutObj[4].setLutName(4);
		numCell = 9;
		th = (0.2f);
		idx = -2;

		for( int i=0; i< numCell; i++)
		{
			float scale = 2*idx;
			float posX = i;
			float posY = 3*(Mathf.Cos(posX*th ));
			
			BgLutObj[4].addVal(scale,posY);
			
			idx++;
		}

		// Index 5 is never filled, so that table stays empty and returns 0 positions.
		BgLutObj[6].setLutName(6);
		numCell = 9;
		th = (2.3f);
		idx = -2;

		for( int i=0; i< numCell; i++)
		{
			float scale = 2*idx;
			float posX = i;
			float posY = 1*(Mathf.Sin(posX*th ));
			
			BgLutObj[6].addVal(scale,posY);
			
			idx++;
		}

		BgLutObj[7].setLutName(7);
		numCell = 9;
		th = (3.2f);
		idx = -2;

		for( int i=0; i< numCell; i++)
		{
			float scale = 2*idx;
			float posX = i;
			float posY = 1*(Mathf.Cos(posX*th ));
			
			BgLutObj[7].addVal(scale,posY);
			
			idx++;
		}
	
	}
}
