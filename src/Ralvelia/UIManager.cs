using UnityEngine;

namespace Ralvelia
{
	/// <summary>
	/// One UI layer (0 back, 1 front, 2 top): a fixed pool of MAX_UI_ELEMENTS reusable UIElements.
	/// CreateUIElement hands out the slot index as the element's handle. Destroying only starts
	/// the element's fade-and-die; the slot becomes free again once the element has faded out and
	/// turned itself not alive.
	/// </summary>
	public class UIManager
	{
		// The busiest screen (chapter select) builds about 25 elements, and the screen it replaces
		// may still be fading out, so 100 leaves room for both.
		public static int MAX_UI_ELEMENTS = 100;
		public int layer;
		public UIElement[] ui_element;
		public int[] sorter;
		public int num_sorted;
		public RGame game;

		public UIManager(RGame g)
		{
			this.game = g;
			this.ui_element = new UIElement[UIManager.MAX_UI_ELEMENTS];
			for (int i = 0; i < UIManager.MAX_UI_ELEMENTS; i++)
			{
				this.ui_element[i] = new UIElement(this.game);
			}
			this.sorter = new int[UIManager.MAX_UI_ELEMENTS];
			this.num_sorted = 0;
		}

		/// <summary>
		/// The layer index is passed on to each element as its owner.
		/// </summary>
		public void Initialize(int layer)
		{
			this.layer = layer;
			for (int i = 0; i < UIManager.MAX_UI_ELEMENTS; i++)
			{
				this.ui_element[i].alive = false;
			}
			this.num_sorted = 0;
		}

		/// <summary>
		/// Returns the first free slot, or -1 when every slot is alive. A slot still fading out is
		/// not free.
		/// </summary>
		public int FindFreeElement()
		{
			for (int i = 0; i < UIManager.MAX_UI_ELEMENTS; i++)
			{
				if (!this.ui_element[i].alive)
				{
					return i;
				}
			}
			return -1;
		}

		public int CreateUIElement(Vector2 pos, int sort, UIElementType type)
		{
			int index = this.FindFreeElement();
			if (index > -1)
			{
				this.ui_element[index].Create(pos, index, sort, type, this.layer);
			}
			return index;
		}

		public int CreateUIElement(Vector2 pos, int sort, UIElementType type, string s1)
		{
			int index = this.FindFreeElement();
			if (index > -1)
			{
				this.ui_element[index].Create(pos, index, sort, type, this.layer, s1);
			}
			return index;
		}

		public int CreateUIElement(Vector2 pos, int sort, UIElementType type, string s1, string s2)
		{
			int index = this.FindFreeElement();
			if (index > -1)
			{
				this.ui_element[index].Create(pos, index, sort, type, this.layer, s1, s2);
			}
			return index;
		}

		public int CreateUIElement(Vector2 pos, int sort, UIElementType type, string s1, string s2, string s3)
		{
			int index = this.FindFreeElement();
			if (index > -1)
			{
				this.ui_element[index].Create(pos, index, sort, type, this.layer, s1, s2, s3);
			}
			return index;
		}

		/// <summary>
		/// Fades the element out; it frees its slot by itself once alpha reaches 0.
		/// </summary>
		public void Destroy(int index)
		{
			this.ui_element[index].FadeAndDie();
		}

		public void DestroyAll()
		{
			for (int i = 0; i < UIManager.MAX_UI_ELEMENTS; i++)
			{
				if (this.ui_element[i].alive)
				{
					this.ui_element[i].FadeAndDie();
				}
			}
		}

		public void DestroyType(UIElementType type)
		{
			for (int i = 0; i < UIManager.MAX_UI_ELEMENTS; i++)
			{
				if (this.ui_element[i].alive && this.ui_element[i].type == type)
				{
					this.ui_element[i].FadeAndDie();
				}
			}
		}

		/// <summary>
		/// Elements already fading out do not count, so a screen rebuilt right after DestroyAll
		/// recreates what it tests for (the title, the "TAP TO CONTINUE" popup).
		/// </summary>
		public bool TypeExists(UIElementType type)
		{
			for (int i = 0; i < UIManager.MAX_UI_ELEMENTS; i++)
			{
				if (this.ui_element[i].alive && !this.ui_element[i].fade_die && this.ui_element[i].type == type)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// With animate set, every live element advances its fade and per-type animation for this
		/// frame; without it the layer holds still.
		/// </summary>
		public void Update(bool animate)
		{
			if (!animate)
			{
				return;
			}
			for (int i = 0; i < UIManager.MAX_UI_ELEMENTS; i++)
			{
				if (this.ui_element[i].alive)
				{
					this.ui_element[i].Update();
				}
			}
		}

		/// <summary>
		/// Fills sorter with the live elements by ascending sort, ties kept in slot order, so a
		/// lower sort is drawn first and ends up underneath.
		/// </summary>
		public void SortElements()
		{
			this.num_sorted = 0;
			for (int i = 0; i < UIManager.MAX_UI_ELEMENTS; i++)
			{
				if (this.ui_element[i].alive)
				{
					int j = this.num_sorted;
					while (j > 0 && this.ui_element[this.sorter[j - 1]].sort > this.ui_element[i].sort)
					{
						this.sorter[j] = this.sorter[j - 1];
						j--;
					}
					this.sorter[j] = i;
					this.num_sorted++;
				}
			}
		}

		public void Draw()
		{
			this.SortElements();
			for (int i = 0; i < this.num_sorted; i++)
			{
				this.ui_element[this.sorter[i]].Draw();
			}
		}
	}
}
