using UnityEngine;

// ## This scripts creates a look up table (LUT) that sets the X Y positions for foreground items
// ##  example of a look up table
// |[int styleName]|  | startCol | startRow | charsRow[0] | rPath  | <<+ startCol | startRow | charName | rPath>>+
// |[int styleName]|  | startCol | startRow | charsRow[1] | rPath  | <<+ startCol | startRow | charName | rPath>>+
// |[int styleName]|  | startCol | startRow | charsRow[2] | rPath  | <<+ startCol | startRow | charName | rPath>>+
// |[int styleName]|  | startCol | startRow | charsRow[3] | rPath  | <<+ startCol | startRow | charName | rPath>>+
// |[int styleName]|  | startCol | startRow | charsRow[4] | rPath  | <<+ startCol | startRow | charName | rPath>>+

public class BgStyles
{

	// ## keeps the total number of styles/LUT
	int TotalnoOfStyles = 50;
	
	// ## LUT - this is a look up table (LUT) that determins the X and Y position of the foreground items
	public BaseStylesHorz [] BgStyleObj;

	// ## initialises the style look up tables
	public void initBgStyles () {

		//## Each Style is called a look up table (LUT)
		// ## e.g. BgStyleObj[6]... means 6'th LookUp Table with name =6
		// ## one LUT can contain multiple items from the list

		BgStyleObj = new BaseStylesHorz[TotalnoOfStyles];

		//## creating new object of the class - one for each Style or LUT
		for(int i=0; i< TotalnoOfStyles ; i++)
		{
			// Entries 21 to 49 are created but left empty, so lookups there report 0 items in
			// every row.
			BgStyleObj[i] = new BaseStylesHorz();
		}

		//------------- the Look Up Tables for patterns - starts - here-------------------//


		// ## for this LUT name table 0 is selected, so a new empty object is being fed to the new LUT object
		BgStyleObj[0].setStyleName(0);
		
		//##  below row and column values are set - check the rows of game items
		BgStyleObj[0].addChars(1,2,0,0); // startCol, startRow, charName, rPath
		// Items are grouped by startRow, not by call order; here all four go into row 2.
		BgStyleObj[0].addChars(3,2,1,0);
		BgStyleObj[0].addChars(5,2,6,0);
		BgStyleObj[0].addChars(7,2,7,0); // startCol, startRow, charName, rPath
		
		//##  special coint images being added here
		BgStyleObj[0].addChars(7,2,31,0); // startCol, startRow, charName, rPath

		//##  same procedure is repeated all all the 5 rows are filled with items

		//## in this game each LUT has 5 rows all together

		BgStyleObj[1].setStyleName(0);		
		BgStyleObj[1].addChars(1,2,0,0); // startCol, startRow, charName, rPath
		BgStyleObj[1].addChars(3,2,1,0);
		BgStyleObj[1].addChars(5,2,10,0);
		BgStyleObj[1].addChars(7,2,7,0);
		
		BgStyleObj[1].addChars(3,2,23,0);
		BgStyleObj[1].addChars(7,2,31,0);

		BgStyleObj[2].setStyleName(0);		
		BgStyleObj[2].addChars(1,2,4,0);
		BgStyleObj[2].addChars(3,2,9,0);
		BgStyleObj[2].addChars(5,2,2,0);
		BgStyleObj[2].addChars(7,2,3,0);
		
		BgStyleObj[2].addChars(3,2,28,0);
		BgStyleObj[2].addChars(7,2,25,0);
		BgStyleObj[2].addChars(7,2,31,0);

		BgStyleObj[3].setStyleName(0);		
		BgStyleObj[3].addChars(1,2,0,0);
		BgStyleObj[3].addChars(3,2,5,0);
		BgStyleObj[3].addChars(5,2,10,0);
		BgStyleObj[3].addChars(7,2,3,0);
		BgStyleObj[3].addChars(5,2,28,0);
		BgStyleObj[3].addChars(7,2,31,0);

		BgStyleObj[4].setStyleName(0);		
		BgStyleObj[4].addChars(1,2,0,0);
		BgStyleObj[4].addChars(3,2,9,0);
		BgStyleObj[4].addChars(5,2,2,0);
		BgStyleObj[4].addChars(7,2,7,0);
		// Rows 1 and 2 in the same column stack two items at column 5.
		BgStyleObj[4].addChars(5,1,42,0);
		BgStyleObj[4].addChars(5,2,43,0);
		BgStyleObj[4].addChars(7,2,31,0);

		BgStyleObj[5].setStyleName(0);		
		// A startRow of 0 puts this item in row 0, while the rest of this style stays in row 2.
		BgStyleObj[5].addChars(1,0,8,0);
		BgStyleObj[5].addChars(3,2,1,0);
		BgStyleObj[5].addChars(5,2,6,0);
		BgStyleObj[5].addChars(7,2,2,0);
		BgStyleObj[5].addChars(3,2,28,0);
		BgStyleObj[5].addChars(7,2,31,0);

		BgStyleObj[6].setStyleName(0);		
		BgStyleObj[6].addChars(1,2,12,0);
		BgStyleObj[6].addChars(3,2,5,0);
		BgStyleObj[6].addChars(5,2,2,0);
		BgStyleObj[6].addChars(7,2,6,0);
		BgStyleObj[6].addChars(1,2,26,0);
		BgStyleObj[6].addChars(7,2,31,0);

		BgStyleObj[7].setStyleName(0);		
		BgStyleObj[7].addChars(1,2,0,0);
		BgStyleObj[7].addChars(3,2,5,0);
		// Row 4 is the highest row list; a startRow above 4 would be dropped by addChars.
		BgStyleObj[7].addChars(5,4,14,0);
		BgStyleObj[7].addChars(7,2,11,0);
		BgStyleObj[7].addChars(1,2,26,0);
		BgStyleObj[7].addChars(3,2,28,0);
		BgStyleObj[7].addChars(7,2,31,0);
		
		BgStyleObj[8].setStyleName(0);		
		BgStyleObj[8].addChars(1,2,8,0);
		BgStyleObj[8].addChars(3,4,13,0);
		BgStyleObj[8].addChars(5,2,2,0);
		BgStyleObj[8].addChars(7,0,7,0);
		BgStyleObj[8].addChars(1,2,26,0);
		BgStyleObj[8].addChars(5,2,24,0);
		BgStyleObj[8].addChars(7,2,31,0);
		
		BgStyleObj[9].setStyleName(0);		
		BgStyleObj[9].addChars(1,0,8,0);
		BgStyleObj[9].addChars(3,2,5,0);
		BgStyleObj[9].addChars(5,4,14,0);
		BgStyleObj[9].addChars(7,2,3,0);	
		BgStyleObj[9].addChars(5,1,42,0);
		BgStyleObj[9].addChars(5,2,43,0);
		BgStyleObj[9].addChars(7,2,31,0);

		BgStyleObj[10].setStyleName(0);		
		BgStyleObj[10].addChars(1,0,4,0);
		BgStyleObj[10].addChars(3,2,5,0);
		BgStyleObj[10].addChars(5,4,10,0);
		BgStyleObj[10].addChars(7,2,11,0);
		BgStyleObj[10].addChars(3,2,28,0);
		BgStyleObj[10].addChars(7,2,25,0);
		BgStyleObj[10].addChars(7,2,31,0);

		
		BgStyleObj[11].setStyleName(0);		
		BgStyleObj[11].addChars(1,0,12,0);
		// Column 2 instead of the usual odd spacing shifts this item off the 1, 3, 5, 7 grid.
		BgStyleObj[11].addChars(2,2,10,0);
		BgStyleObj[11].addChars(5,4,14,0);
		BgStyleObj[11].addChars(7,2,15,0);
		BgStyleObj[11].addChars(5,1,42,0);
		BgStyleObj[11].addChars(5,2,43,0);
		BgStyleObj[11].addChars(7,2,31,0);

		BgStyleObj[12].setStyleName(0);		
		BgStyleObj[12].addChars(1,4,4,0);
		BgStyleObj[12].addChars(3,2,13,0);
		BgStyleObj[12].addChars(5,0,7,0);
		BgStyleObj[12].addChars(7,2,11,0);
		BgStyleObj[12].addChars(3,2,28,0);
		BgStyleObj[12].addChars(7,2,25,0);
		BgStyleObj[12].addChars(7,2,31,0);

		BgStyleObj[13].setStyleName(0);		
		BgStyleObj[13].addChars(1,0,8,0);
		BgStyleObj[13].addChars(3,2,5,0);
		BgStyleObj[13].addChars(5,4,6,0);
		BgStyleObj[13].addChars(7,2,7,0);
		BgStyleObj[13].addChars(1,2,26,0);
		BgStyleObj[13].addChars(7,2,25,0);
		BgStyleObj[13].addChars(7,2,31,0);

		BgStyleObj[14].setStyleName(0);		
		BgStyleObj[14].addChars(1,0,12,0);
		BgStyleObj[14].addChars(4,2,5,0);
		BgStyleObj[14].addChars(7,0,3,0);
		BgStyleObj[14].addChars(3,2,28,0);
		BgStyleObj[14].addChars(5,2,24,0);
		BgStyleObj[14].addChars(7,2,31,0);

		BgStyleObj[15].setStyleName(0);
		BgStyleObj[15].addChars(2,0,12,0);
		BgStyleObj[15].addChars(5,2,5,0);
		BgStyleObj[15].addChars(7,0,7,0);
		// With only four items, this style leaves most rows empty; getNumChars returns 0 for them.
		BgStyleObj[15].addChars(7,2,31,0);

		BgStyleObj[16].setStyleName(0);		
		BgStyleObj[16].addChars(1,4,12,0);
		BgStyleObj[16].addChars(4,2,5,0);
		BgStyleObj[16].addChars(7,0,11,0);
		BgStyleObj[16].addChars(5,2,24,0);
		BgStyleObj[16].addChars(7,2,25,0);
		BgStyleObj[16].addChars(7,2,31,0);

		BgStyleObj[17].setStyleName(0);
		BgStyleObj[17].addChars(1,0,4,0);
		BgStyleObj[17].addChars(4,2,13,0);
		BgStyleObj[17].addChars(7,0,7,0);
		BgStyleObj[17].addChars(1,2,26,0);
		BgStyleObj[17].addChars(3,2,28,0);
		BgStyleObj[17].addChars(7,2,31,0);

		BgStyleObj[18].setStyleName(0);
		BgStyleObj[18].addChars(1,2,4,0);
		BgStyleObj[18].addChars(4,2,13,0);
		BgStyleObj[18].addChars(7,0,7,0);
		BgStyleObj[18].addChars(1,2,26,0);
		BgStyleObj[18].addChars(3,2,28,0);
		BgStyleObj[18].addChars(7,2,31,0);

		BgStyleObj[19].setStyleName(0);
		BgStyleObj[19].addChars(1,4,12,0);
		BgStyleObj[19].addChars(4,2,13,0);
		BgStyleObj[19].addChars(7,4,15,0);
		BgStyleObj[19].addChars(1,2,26,0);
		BgStyleObj[19].addChars(7,2,25,0);
		BgStyleObj[19].addChars(7,2,31,0);

		BgStyleObj[20].setStyleName(0);
		BgStyleObj[20].addChars(1,0,8,0);
		BgStyleObj[20].addChars(4,2,9,0);
		BgStyleObj[20].addChars(7,4,11,0);
		BgStyleObj[20].addChars(3,2,28,0);
		BgStyleObj[20].addChars(7,2,25,0);
		BgStyleObj[20].addChars(7,2,31,0);
							
	}
}
