// Stand-in for Unity's UnityEngine.Events and UnityEngine.UI: state only, nothing drawn; the host calls the pointer methods.
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		UnityAction calls;

		public void AddListener(UnityAction call) => calls += call;
		public void Invoke() => calls?.Invoke();
	}

	public class UnityEvent<T0>
	{
		UnityAction<T0> calls;

		public void AddListener(UnityAction<T0> call) => calls += call;
		public void Invoke(T0 arg0) => calls?.Invoke(arg0);
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;
		public virtual Texture mainTexture => null;
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
		// Only what was set (Unity's getter falls back to sprite).
		public Sprite overrideSprite { get; set; }
		public float fillAmount { get; set; } = 1f;

		public override Texture mainTexture => overrideSprite != null ? overrideSprite.texture : sprite != null ? sprite.texture : null;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public float lineSpacing { get; set; } = 1f;
	}

	public struct SpriteState
	{
		public Sprite pressedSprite { get; set; }
	}

	public class Selectable : Behaviour
	{
		public Graphic targetGraphic { get; set; }
		public SpriteState spriteState { get; set; }

		// The press shows spriteState.pressedSprite on the target Image; the release clears it.
		public void OnPointerDown()
		{
			// Unity swaps the sprite only when the transition mode is sprite swap; here every
			// press does.
			if (targetGraphic is Image image)
				image.overrideSprite = spriteState.pressedSprite;
		}

		public void OnPointerUp()
		{
			if (targetGraphic is Image image)
				image.overrideSprite = null;
		}
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		/// <summary>
		/// Invokes onClick even when the button is disabled or inactive, unlike Unity, which first
		/// checks that the button is active and interactable.
		/// </summary>
		public void OnPointerClick() => onClick.Invoke();
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }

		bool on;

		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

		// A new value invokes onValueChanged.
		public bool isOn
		{
			get => on;
			set
			{
				if (on == value)
					return;
				on = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}
