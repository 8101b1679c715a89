/*
 * Draws an immediate-mode dropdown whose header button opens or closes a scrollable list of item
 * buttons. It returns the chosen text and open state, which the caller must pass back on every
 * later GUI call.
 */
using UnityEngine;
using System.Timers;

public class CustomComponents : MonoBehaviour 
{
	private static int ITEM_SIZE = 20;
	/// <summary>
	/// Static, so every combobox drawn by this class shares one scroll offset.
	/// </summary>
	private static Vector2 scrollPosition = Vector2.zero;
	
	
	public static Pair<string, bool> Combobox(Rect position, string selected, string[] items, bool editing, GUISkin skin, GUISkin skinScroll) 
	{
		GUI.skin = skin;
		
		if (GUI.Button(position, selected)) 
		{
			editing = !editing;
			selected = string.Empty;
		}
		
		
		
		if (editing) 
		{
			Rect viewRect = new Rect(position.x, position.y + ITEM_SIZE, position.width - 20, ITEM_SIZE * items.Length);
			// The visible scroll area is four rows tall, 80 pixels at ITEM_SIZE 20.
			Rect scrollRect = new Rect(position.x, position.y + ITEM_SIZE, position.width, ITEM_SIZE * 4);
			
			if(skinScroll != null)
			{
				GUI.skin = skinScroll;
			}
			
			scrollPosition = GUI.BeginScrollView(scrollRect, scrollPosition, viewRect);
			GUI.Box(viewRect, string.Empty);
			for (int i = 0; i < items.Length; i++) 
			{
				if (GUI.Button(new Rect(position.x, position.y + position.height + i * ITEM_SIZE, position.width - 20, ITEM_SIZE), items[i])) 
				{
					editing = false;
					selected = items[i];
				}
			}
			GUI.EndScrollView();
		}
		
		return new Pair<string, bool>(selected, editing);
	}
}
