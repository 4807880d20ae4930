/*
 * Draws a draggable icon in immediate-mode GUI and returns its updated selection state, moving the
 * passed position while the mouse drags it. Call it once per GUI event with the same id, and feed
 * the returned flag back in on the next call.
 */
using UnityEngine;

namespace Filo {

	public class DraggableIcon {

		public static bool Draw( bool selected, int id, ref Vector2 position, Color color ){
			Texture texture = Resources.Load<Texture2D>("DraggableIcon");

			// The id hint keeps this icon's control ID stable across events, so the hot-control
			// checks below match the same icon.
			int contID = GUIUtility.GetControlID(id, FocusType.Passive);

			switch (Event.current.GetTypeForControl(contID))
			{
				case EventType.MouseDown:
					Rect rect = new Rect(position.x - texture.height * 0.5f, position.y - texture.height * 0.5f, texture.height * 2f, texture.height * 2f);
					if ( rect.Contains(Event.current.mousePosition))
					{
						GUIUtility.hotControl = contID;
						selected = true;
						Event.current.Use();
					} else if (!((Event.current.modifiers & EventModifiers.Shift) != 0 || (Event.current.modifiers & EventModifiers.Command) != 0)) {
						selected = false;
					}
				break;

				case EventType.MouseDrag:
					if (GUIUtility.hotControl == contID)
					{
						// The icon's centre follows the mouse exactly.
						position = Event.current.mousePosition;
						GUI.changed = true;

						Event.current.Use();
					}
				break;

				case EventType.MouseUp:
					if (GUIUtility.hotControl == contID)
					{
						GUIUtility.hotControl = 0;
						Event.current.Use();
					}
				break;


				case EventType.Repaint:
					Color tempColor = GUI.color;
					GUI.color = color;

					// The texture holds two square frames side by side: the left half is drawn
					// when unselected, the right half when selected.
					GUI.DrawTextureWithTexCoords( new Rect(position.x - texture.height * 0.5f, position.y - texture.height * 0.5f, texture.height,  texture.height), texture, new Rect(selected? 0.5f:0, 0, 0.5f, 1));

					GUI.color = tempColor;
				break;
			}
			return selected;
		}
	}
}
