/*
 * Builds one level segment: it spawns a randomly chosen tunnel prefab one model length beyond the
 * previous segment, then fills it with bonus prefabs read row by row from a shared grid of three
 * lanes, adding an arch over rows that contain certain bonus codes. The straight type uses 100
 * rows. The three turn types use 40 rows before the turn and 30 rows along the right branch, the
 * left branch or both. Afterwards the grid is shifted in place so the caller's array starts with
 * the rows for the next segment. Children are positioned in tunnel-local coordinates while the
 * tunnel still has identity rotation, and only then is the tunnel rotated, so they turn with it.
 */
using System;
using UnityEngine;

/// <summary>
/// Deriving from UnityEngine.Object gives access to its static Instantiate and Destroy methods used
/// below; instances are created with new.
/// </summary>
public class Tunnel : UnityEngine.Object
{	
	public int typeTunnel;	// тип тоннеля
	/// <summary>
	/// Set to typeTunnel plus 0, 4 or 8; the group (0–3, 4–7, 8–11) decides which arch template is
	/// used and how bonus code 9 is remapped.
	/// </summary>
	public int nomPrefabTunel;	// ном префаба тоннеля
	public Vector3 position;
	/// <summary>
	/// Copied from lastNapravlenie and applied only at the end of the constructor, after all
	/// children are placed.
	/// </summary>
	public Quaternion tekNapravlenie;
	
	/// <summary>
	/// Root of the spawned segment; every bonus and arch is parented to it, so rotating or
	/// destroying it affects them too.
	/// </summary>
	public GameObject tekTunnel;
	private int kolDoPovorot;	// количество строк бонусов до поворота
	private int kolZaPovorot = 0;	// количество строк бонусов после поворота
	/// <summary>
	/// Scene objects found by tag and cloned as arch templates.
	/// </summary>
	private UnityEngine.Object prefabArca;
	private UnityEngine.Object prefabArca2;
	/// <summary>
	/// Null for prefab group 0–3, which disables arches in that segment.
	/// </summary>
	private UnityEngine.Object prefabTekArci;
	/// <summary>
	/// Scratch value holding the bonus prefab index for the cell being placed.
	/// </summary>
	private int nomPrefabBonuse = 0;
	public float dorojkaOtstupX = 1.3f;	// расстояние по X между дорожками
	public float rastMejduBonuse = 1f;	// расстояние между строками бонусов
	/// <summary>
	/// Local Y at which arches are placed.
	/// </summary>
	public float height = 5f;
	public float width = 5f;
	/// <summary>
	/// Segment length: the offset from the previous segment, and the centering shift that puts row
	/// 0 at local z = -50.
	/// </summary>
	public float widthModel = 100f;
	
	
	
	/// <summary>
	/// Holds the caller's array by reference; rows are consumed and shifted in place, and the shift
	/// assumes 200 rows of 3 lanes.
	/// </summary>
	private int[,] arrTypeBonuse;	// в массиве хранится в какой строке какой бонус; -1 - пусто; 0 - монета
	
	/// <summary>
	/// Shortens the pre-turn part: 100 * 0.5 - 10 = 40 rows.
	/// </summary>
	int otstupOtCentra = 10;
	/// <summary>
	/// Both the branch's starting distance from the center (20 units) and the shortening of the
	/// branch part: 50 - 20 = 30 rows.
	/// </summary>
	int otstupPoslePovorot = 20;
	
	/// <summary>
	/// Last row that received an arch; stops a row with the trigger bonus in several lanes from
	/// getting several arches.
	/// </summary>
	private int nomStrokiPosledArci = -1;
	
	
	/// <summary>
	/// koefRastDorojek multiplies the lane spacing, e.g. 2 gives lanes at x = -2.6, 0 and 2.6.
	/// </summary>
	public Tunnel(int type, Vector3 lastPos, int lastNapravlenie, int[,] arrTekTypeBonuse, int koefRastDorojek)	
	{
		// Used with Transform.Rotate, which turns about the object's own Y axis by ±90 degrees.
		Vector3 yToLeft = new Vector3(0f, -90f, 0f);
		Vector3 yToRight = new Vector3(0f, 90f, 0f);
		var arrTunneles = Resources.LoadAll("Tunnels");
		var arrBonuses = Resources.LoadAll("Bonuse");
		prefabArca = GameObject.FindGameObjectWithTag("Arca");
		prefabArca2 = GameObject.FindGameObjectWithTag("Arca2");
		
		// With the defaults, kolDoPovorot = 40 and kolZaPovorot = 30.
		kolDoPovorot = (int)(widthModel * 0.5f) - otstupOtCentra;
		kolZaPovorot = (int)(widthModel * 0.5f) - otstupPoslePovorot;
		
		int rastDorojek = koefRastDorojek;
		float tekPosY = 0f;
		
		arrTypeBonuse = arrTekTypeBonuse;
		
		typeTunnel = type;
		tekNapravlenie = Quaternion.identity;
		
		// Places the segment 100 units further along the previous direction, e.g. 90 with lastPos
		// (0,0,0) gives (100,0,0) and a 90° Y rotation; any other value leaves position at zero
		// and rotation at identity.
		switch (lastNapravlenie)
		{
			case 0:
				position = new Vector3(lastPos.x, lastPos.y, lastPos.z + widthModel);
				tekNapravlenie = Quaternion.Euler(new Vector3(0, 0, 0));
				break;
			case 270:
				position = new Vector3(lastPos.x - widthModel, lastPos.y, lastPos.z);
				tekNapravlenie = Quaternion.Euler(new Vector3(0, 270, 0));
				break;
			case 90:
				position = new Vector3(lastPos.x + widthModel, lastPos.y, lastPos.z);
				tekNapravlenie = Quaternion.Euler(new Vector3(0, 90, 0));
				break;
			case 180:
				position = new Vector3(lastPos.x, lastPos.y, lastPos.z - widthModel);
				tekNapravlenie = Quaternion.Euler(new Vector3(0, 180, 0));
				break;
		}
		
		
		
		// Range(0, 100) yields 0–99, so the three prefab variants get 33, 33 and 34 chances in
		// 100.
		int tekRnd100 = UnityEngine.Random.Range(0, 100);
		switch (typeTunnel)
		{
			case 0:
				if (tekRnd100 < 33)
					nomPrefabTunel = 0;
				else if (tekRnd100 < 66)
					nomPrefabTunel = 4;
				else
					nomPrefabTunel = 8;
				break;
			case 1:
				if (tekRnd100 < 33)
					nomPrefabTunel = 1;
				else if (tekRnd100 < 66)
					nomPrefabTunel = 5;
				else
					nomPrefabTunel = 9;
				break;
			case 2:
				if (tekRnd100 < 33)
					nomPrefabTunel = 2;
				else if (tekRnd100 < 66)
					nomPrefabTunel = 6;
				else
					nomPrefabTunel = 10;
				break;
			case 3:
				if (tekRnd100 < 33)
					nomPrefabTunel = 3;
				else if (tekRnd100 < 66)
					nomPrefabTunel = 7;
				else
					nomPrefabTunel = 11;
				break;
		}
		// Spawned with identity rotation so bonus and arch local positions below are laid out
		// unrotated.
		tekTunnel = (GameObject)Instantiate(arrTunneles[nomPrefabTunel], position, Quaternion.identity);
		if (nomPrefabTunel < 4)
		{
			prefabTekArci = null;
		}
		else if (nomPrefabTunel >= 4 && nomPrefabTunel <= 7)
		{
			prefabTekArci = prefabArca;
		}
		else
		{
			prefabTekArci = prefabArca2;
		}
		
		
		
		if (typeTunnel == 0)
		{
			for (int j = 0; j < 100; j++)
			{
				for (int i = 0; i < 3; i++)
				{
					if (arrTypeBonuse[j, i] != -1)
					{
						nomPrefabBonuse = arrTypeBonuse[j, i];
	
						
						// Only the spawned prefab changes; the grid still holds 9, so the arch
						// check below still sees it.
						if (nomPrefabBonuse == 9)
						{
							if (nomPrefabTunel >= 4 && nomPrefabTunel <= 7)
							{
								nomPrefabBonuse = 10;
							}
							if (nomPrefabTunel >= 8 && nomPrefabTunel <= 11)
							{
								nomPrefabBonuse = 11;
							}
						}
						
						
						// Lane i goes to x = -1.3k, 0 or +1.3k, and row j to z = j - 50, so 100
						// rows span z -50 to 49 across the segment.
						Vector3 posBonuse = new Vector3((i - 1) * dorojkaOtstupX * rastDorojek, tekPosY, j * rastMejduBonuse - widthModel * 0.5f);
						var tekBonuse =	(GameObject)Instantiate(arrBonuses[nomPrefabBonuse], posBonuse, Quaternion.identity);
						tekBonuse.transform.parent = tekTunnel.transform;
						
						// Overwrites the world position given to Instantiate so the value is taken
						// relative to the tunnel.
						tekBonuse.transform.localPosition = posBonuse;
						
						
						// Arch goes at most once per row, at the first bonus in a row that
						// contains code 5 or 9 in any lane.
						if (nomStrokiPosledArci != j)
						{
							if (proveritStokuNaBonus(j, 5) || proveritStokuNaBonus(j, 9))
							{
								if (prefabTekArci != null)
								{
									nomStrokiPosledArci = j;
									// Centered across the lanes at the row's depth.
									Vector3 posArci = new Vector3(0, height, posBonuse.z);
									var tekArci = (GameObject)Instantiate(prefabTekArci, posArci, Quaternion.identity);
									tekArci.transform.parent = tekTunnel.transform;
									tekArci.transform.localPosition = posArci;
								}
							}
						}
						
					}
				}
			}
			// Drops the 100 consumed rows so the next segment starts at row 0.
			obrezatArrOtNachalaNa(arrTypeBonuse, 100);
		}
		if (typeTunnel == 1)
		{
			for (int j = 0; j < kolDoPovorot; j++)
			{
				for (int i = 0; i < 3; i++)
				{
					if (arrTypeBonuse[j, i] != -1)
					{
						nomPrefabBonuse = arrTypeBonuse[j, i];
						if (nomPrefabBonuse == 9)
						{
							if (nomPrefabTunel >= 4 && nomPrefabTunel <= 7)
							{
								nomPrefabBonuse = 10;
							}
							if (nomPrefabTunel >= 8 && nomPrefabTunel <= 11)
							{
								nomPrefabBonuse = 11;
							}
						}
						
						Vector3 posBonuse = new Vector3((i - 1) * dorojkaOtstupX * rastDorojek, tekPosY, j * rastMejduBonuse - widthModel * 0.5f);
						var tekBonuse = (GameObject)Instantiate(arrBonuses[nomPrefabBonuse], posBonuse, Quaternion.identity);
						tekBonuse.transform.parent = tekTunnel.transform;
						tekBonuse.transform.localPosition = posBonuse;
						
						if (nomStrokiPosledArci != j)
						{
							if (proveritStokuNaBonus(j, 5) || proveritStokuNaBonus(j, 9))
							{
								if (prefabTekArci != null)
								{
									nomStrokiPosledArci = j;
									Vector3 posArci = new Vector3(0, height, posBonuse.z);
									var tekArci = (GameObject)Instantiate(prefabTekArci, posArci, Quaternion.identity);
									tekArci.transform.parent = tekTunnel.transform;
									tekArci.transform.localPosition = posArci;
								}
							}
						}
					}
				}
			}
			
			// Runs before the branch rows are read, so coin runs cleared here never appear after
			// the turn.
			delMonetPoslePovorota(arrTypeBonuse, kolDoPovorot);
			
			// Rows 40–69 go along the side branches instead of straight ahead.
			for (int j = kolDoPovorot; j < kolDoPovorot + kolZaPovorot; j++)
			{
				for (int i = 0; i < 3; i++)
				{
					if (arrTypeBonuse[j, i] != -1)
					{
						nomPrefabBonuse = arrTypeBonuse[j, i];
						if (nomPrefabBonuse == 9)
						{
							if (nomPrefabTunel >= 4 && nomPrefabTunel <= 7)
							{
								nomPrefabBonuse = 10;
							}
							if (nomPrefabTunel >= 8 && nomPrefabTunel <= 11)
							{
								nomPrefabBonuse = 11;
							}
						}
						
						
						// Right branch: row 40 lands at x = 20 and row 69 at x = 49; z = (1 - i)
						// keeps lane 0 on the left when moving toward higher rows.
						Vector3 posBonuse = new Vector3((j - kolDoPovorot) * rastMejduBonuse + otstupPoslePovorot, tekPosY, (1 - i) * dorojkaOtstupX * rastDorojek);
						
						var tekBonuse = (GameObject)Instantiate(arrBonuses[nomPrefabBonuse], posBonuse, Quaternion.identity);
						tekBonuse.transform.parent = tekTunnel.transform;
						tekBonuse.transform.localPosition = posBonuse;
						tekBonuse.transform.Rotate(yToRight);
						
						// The same cell is mirrored onto the left branch, x = -20 down to -49,
						// with the lane sign flipped so lane 0 is again on the left of that
						// direction.
						Vector3 posBonuseLeft = new Vector3((j - kolDoPovorot) * -rastMejduBonuse - otstupPoslePovorot, tekPosY, (i - 1) * dorojkaOtstupX * rastDorojek);

						tekBonuse = (GameObject)Instantiate(arrBonuses[nomPrefabBonuse], posBonuseLeft, Quaternion.identity);
						tekBonuse.transform.parent = tekTunnel.transform;
						tekBonuse.transform.localPosition = posBonuseLeft;
						tekBonuse.transform.Rotate(yToLeft);
						
						// Both branches carry the row, so each gets its own arch, turned to face
						// along its branch.
						if (nomStrokiPosledArci != j)
						{
							if (proveritStokuNaBonus(j, 5) || proveritStokuNaBonus(j, 9))
							{
								if (prefabTekArci != null)
								{
									nomStrokiPosledArci = j;
									Vector3 posArci = new Vector3(posBonuse.x, height, 0f);
									var tekArci = (GameObject)Instantiate(prefabTekArci, posArci, Quaternion.identity);
									tekArci.transform.parent = tekTunnel.transform;
									tekArci.transform.localPosition = posArci;
									tekArci.transform.Rotate(yToRight);
									
									posArci = new Vector3(posBonuseLeft.x, height, 0f);
									tekArci = (GameObject)Instantiate(prefabTekArci, posArci, Quaternion.identity);
									tekArci.transform.parent = tekTunnel.transform;
									tekArci.transform.localPosition = posArci;
									tekArci.transform.Rotate(yToLeft);
								}
							}
						}
					}
				}
			}
			
			// Consumes 40 + 30 = 70 rows.
			obrezatArrOtNachalaNa(arrTypeBonuse, kolDoPovorot + kolZaPovorot);
		
		}
		// Left turn only: same pre-turn part as type 1, but branch rows go only to negative x.
		if (typeTunnel == 2)
		{
			for (int j = 0; j < kolDoPovorot; j++)
			{
				for (int i = 0; i < 3; i++)
				{
					if (arrTypeBonuse[j, i] != -1)
					{
						nomPrefabBonuse = arrTypeBonuse[j, i];
						if (nomPrefabBonuse == 9)
						{
							if (nomPrefabTunel >= 4 && nomPrefabTunel <= 7)
							{
								nomPrefabBonuse = 10;
							}
							if (nomPrefabTunel >= 8 && nomPrefabTunel <= 11)
							{
								nomPrefabBonuse = 11;
							}
						}
						
						Vector3 posBonuse = new Vector3((i - 1) * dorojkaOtstupX * rastDorojek, tekPosY, j * rastMejduBonuse - widthModel * 0.5f);
						var tekBonuse = (GameObject)Instantiate(arrBonuses[nomPrefabBonuse], posBonuse, Quaternion.identity);
						tekBonuse.transform.parent = tekTunnel.transform;
						tekBonuse.transform.localPosition = posBonuse;
						if (nomStrokiPosledArci != j)
						{
							if (proveritStokuNaBonus(j, 5) || proveritStokuNaBonus(j, 9))
							{
								if (prefabTekArci != null)
								{
									nomStrokiPosledArci = j;
									Vector3 posArci = new Vector3(0, height, posBonuse.z);
									var tekArci = (GameObject)Instantiate(prefabTekArci, posArci, Quaternion.identity);
									tekArci.transform.parent = tekTunnel.transform;
									tekArci.transform.localPosition = posArci;
								}
							}
						}
					}
				}
			}
			delMonetPoslePovorota(arrTypeBonuse, kolDoPovorot);
			for (int j = kolDoPovorot; j < kolDoPovorot + kolZaPovorot; j++)
			{
				for (int i = 0; i < 3; i++)
				{
					if (arrTypeBonuse[j, i] != -1)
					{
						nomPrefabBonuse = arrTypeBonuse[j, i];
						if (nomPrefabBonuse == 9)
						{
							if (nomPrefabTunel >= 4 && nomPrefabTunel <= 7)
							{
								nomPrefabBonuse = 10;
							}
							if (nomPrefabTunel >= 8 && nomPrefabTunel <= 11)
							{
								nomPrefabBonuse = 11;
							}
						}
						
						Vector3 posBonuse = new Vector3((j - kolDoPovorot) * -rastMejduBonuse - otstupPoslePovorot, tekPosY, (i - 1) * dorojkaOtstupX * rastDorojek);
						
						var tekBonuse = (GameObject)Instantiate(arrBonuses[nomPrefabBonuse], posBonuse, Quaternion.identity);
						tekBonuse.transform.parent = tekTunnel.transform;
						tekBonuse.transform.localPosition = posBonuse;
						tekBonuse.transform.Rotate(yToLeft);
						
						if (nomStrokiPosledArci != j)
						{
							if (proveritStokuNaBonus(j, 5) || proveritStokuNaBonus(j, 9))
							{
								if (prefabTekArci != null)
								{
									nomStrokiPosledArci = j;
									Vector3 posArci = new Vector3(posBonuse.x, height, 0f);
									var tekArci = (GameObject)Instantiate(prefabTekArci, posArci, Quaternion.identity);
									tekArci.transform.parent = tekTunnel.transform;
									tekArci.transform.localPosition = posArci;
									tekArci.transform.Rotate(yToLeft);
								}
							}
						}
					}
				}
			}
			obrezatArrOtNachalaNa(arrTypeBonuse, kolDoPovorot + kolZaPovorot);
		}
		// Right turn only: branch rows go only to positive x.
		if (typeTunnel == 3)
		{
			for (int j = 0; j < kolDoPovorot; j++)
			{
				for (int i = 0; i < 3; i++)
				{
					if (arrTypeBonuse[j, i] != -1)
					{
						nomPrefabBonuse = arrTypeBonuse[j, i];
						if (nomPrefabBonuse == 9)
						{
							if (nomPrefabTunel >= 4 && nomPrefabTunel <= 7)
							{
								nomPrefabBonuse = 10;
							}
							if (nomPrefabTunel >= 8 && nomPrefabTunel <= 11)
							{
								nomPrefabBonuse = 11;
							}
						}
						
						Vector3 posBonuse = new Vector3((i - 1) * dorojkaOtstupX * rastDorojek, tekPosY, j * rastMejduBonuse - widthModel * 0.5f);
						var tekBonuse = (GameObject)Instantiate(arrBonuses[nomPrefabBonuse], posBonuse, Quaternion.identity);
						tekBonuse.transform.parent = tekTunnel.transform;
						tekBonuse.transform.localPosition = posBonuse;
						if (nomStrokiPosledArci != j)
						{
							if (proveritStokuNaBonus(j, 5) || proveritStokuNaBonus(j, 9))
							{
								if (prefabTekArci != null)
								{
									nomStrokiPosledArci = j;
									Vector3 posArci = new Vector3(0, height, posBonuse.z);
									var tekArci = (GameObject)Instantiate(prefabTekArci, posArci, Quaternion.identity);
									tekArci.transform.parent = tekTunnel.transform;
									tekArci.transform.localPosition = posArci;
								}
							}
						}
					}
				}
			}
			delMonetPoslePovorota(arrTypeBonuse, kolDoPovorot);
			for (int j = kolDoPovorot; j < kolDoPovorot + kolZaPovorot; j++)
			{
				for (int i = 0; i < 3; i++)
				{
					if (arrTypeBonuse[j, i] != -1)
					{
						nomPrefabBonuse = arrTypeBonuse[j, i];
						if (nomPrefabBonuse == 9)
						{
							if (nomPrefabTunel >= 4 && nomPrefabTunel <= 7)
							{
								nomPrefabBonuse = 10;
							}
							if (nomPrefabTunel >= 8 && nomPrefabTunel <= 11)
							{
								nomPrefabBonuse = 11;
							}
						}
						
						Vector3 posBonuse = new Vector3((j - kolDoPovorot) * rastMejduBonuse + otstupPoslePovorot, tekPosY, (1 - i) * dorojkaOtstupX * rastDorojek);
						var tekBonuse = (GameObject)Instantiate(arrBonuses[nomPrefabBonuse], posBonuse, Quaternion.identity);
						tekBonuse.transform.parent = tekTunnel.transform;
						tekBonuse.transform.localPosition = posBonuse;
						tekBonuse.transform.Rotate(yToRight);
						
						if (nomStrokiPosledArci != j)
						{
							if (proveritStokuNaBonus(j, 5) || proveritStokuNaBonus(j, 9))
							{
								if (prefabTekArci != null)
								{
									nomStrokiPosledArci = j;
									Vector3 posArci = new Vector3(posBonuse.x, height, 0f);
									var tekArci = (GameObject)Instantiate(prefabTekArci, posArci, Quaternion.identity);
									tekArci.transform.parent = tekTunnel.transform;
									tekArci.transform.localPosition = posArci;
									tekArci.transform.Rotate(yToRight);
								}
							}
						}
					}
				}
			}
			obrezatArrOtNachalaNa(arrTypeBonuse, kolDoPovorot + kolZaPovorot);
		}
		
		
		// Releases the local references to the loaded resource arrays.
		arrTunneles = null;
		arrBonuses = null;
		
		// Rotating the root after placement carries all parented bonuses and arches into the
		// segment's direction.
		tekTunnel.transform.rotation = tekNapravlenie;
	}
	
	
	public void removeTunel()
	{
		// Destroying the root removes its parented bonuses and arches with it.
		Destroy(tekTunnel);
		tekTunnel = null;
	}
	
	// сдвиг массива к 0 индексу
	private void obrezatArrOtNachalaNa(int[,] tekArrTypeBonuse, int kolCut)
	{
		// Copies rows kolCut..199 down to 0..199-kolCut, e.g. with kolCut 70 row 70 becomes row 0;
		// then the freed last 70 rows are set to -1.
		for (int j = 0; j < 200 - kolCut; j++)
		{
			for (int i = 0; i < 3; i++)
			{
				tekArrTypeBonuse[j, i] = tekArrTypeBonuse[j + kolCut, i];
			}
		}
		for (int j = 200 - kolCut; j < 200; j++)
		{
			for (int i = 0; i < 3; i++)
			{
				tekArrTypeBonuse[j, i] = -1;
			}
		}
	}
	
	// удалить монеты в одну дорожку после поворота
	private void delMonetPoslePovorota(int[,] tekArrTypeBonuse, int ot)
	{
		// A lane is cleared only if a coin run crosses the turn (coin at rows ot-1 and ot); coins
		// from row ot onward are then set to -1 until the first non-coin cell, e.g. rows 39–42 =
		// 0,0,0,5 with ot 40 clears rows 40 and 41.
		if (tekArrTypeBonuse[ot - 1, 0] == 0 && tekArrTypeBonuse[ot, 0] == 0)
		{
			for (int j = ot; tekArrTypeBonuse[j, 0] == 0; j++)
			{
				tekArrTypeBonuse[j, 0] = -1;
			}
		}
		if (tekArrTypeBonuse[ot - 1, 1] == 0 && tekArrTypeBonuse[ot, 1] == 0)
		{
			for (int j = ot; tekArrTypeBonuse[j, 1] == 0; j++)
			{
				tekArrTypeBonuse[j, 1] = -1;
			}
		}
		if (tekArrTypeBonuse[ot - 1, 2] == 0 && tekArrTypeBonuse[ot, 2] == 0)
		{
			for (int j = ot; tekArrTypeBonuse[j, 2] == 0; j++)
			{
				tekArrTypeBonuse[j, 2] = -1;
			}
		}
	}
	
	private void createArci(int[,] tekArrTypeBonuse, int nomDo)
	{
		for (int j = 0; j < nomDo; j++)
		{
			
		}
	}
	
	// есть ли в строке бонус
	private bool proveritStokuNaBonus(int nomStoki, int nomBonuse)
	{
		// Compares stored grid codes, read from the field rather than a passed array, so remapped
		// bonus prefabs do not affect the result.
		if (arrTypeBonuse[nomStoki, 0] == nomBonuse || arrTypeBonuse[nomStoki, 1] == nomBonuse || arrTypeBonuse[nomStoki, 2] == nomBonuse)
		{
			return true;
		}
		return false;
	}
}
