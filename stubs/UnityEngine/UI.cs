// A stand-in for the Unity engine: the UI components the scripts use.
using System;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	/// <summary>Its image is the Image on the same object; the example wires onClick.</summary>
	public class Button : Component
	{
		public bool interactable = true;
		public Action onClick { get; set; }

		public Image image => GetComponent<Image> ();

		/// <summary>The example's: a press does nothing while the button is hidden or not interactable.</summary>
		public void Press ()
		{
			if (gameObject.activeInHierarchy && interactable)
				onClick?.Invoke ();
		}
	}
}
