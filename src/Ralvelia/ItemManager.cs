/*
 * Keeps a fixed pool of MAX_ITEMS Item objects, allocated once, and reuses dead slots instead of
 * allocating. num_items counts live items. next_item caches the lowest free slot, or -1 when full,
 * which CreateItem uses and refreshes. Update runs each live item's Update and, for unlocked
 * items, its player collision. The destroy methods clear items in bulk or by x range.
 */
using UnityEngine;
namespace Ralvelia
{
    public class ItemManager
    {
        public static int MAX_ITEMS = 100;
        public int num_items;
        public int next_item;
        public Item[] item;
        public RGame game;

        public ItemManager(RGame g)
        {
            this.game = g;
            this.item = new Item[ItemManager.MAX_ITEMS];
            for (int i = 0; i < ItemManager.MAX_ITEMS; i++)
            {
                this.item[i] = new Item(this.game);
            }
        }

        /// <summary>
        /// Runs the no-reward Destroy path on each live item, then sets the count to zero outright.
        /// </summary>
        public void DestroyAll()
        {
            for (int i = 0; i < ItemManager.MAX_ITEMS; i++)
            {
                if (this.item[i].alive)
                {
                    this.item[i].Destroy(-1);
                }
            }
            this.num_items = 0;
        }
        /// <summary>
        /// Only clears the alive flags; no Destroy effects or per-item bookkeeping run.
        /// </summary>
        public void DestroyAllClear()
        {
            for (int i = 0; i < ItemManager.MAX_ITEMS; i++)
            {
                this.item[i].alive = false;
            }
            this.num_items = 0;
        }

        /// <summary>
        /// Removes live items whose x lies strictly between x1 and x2, skipping fading powerups.
        /// </summary>
        public void DestroyRange(float x1, float x2)
        {
            for (int i = 0; i < ItemManager.MAX_ITEMS; i++)
            {
                if (this.item[i].alive)
                {
                    if (this.item[i].position.x > x1 && this.item[i].position.x < x2)
                    {
                        if (!this.item[i].fade_die || this.item[i].type == ItemType.ORB)
                        {
                            this.item[i].Destroy(-1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the slot used, or -1 when num_items has reached MAX_ITEMS. A next_item of -1
        /// left over from a full pool is resolved by a rescan first.
        /// </summary>
        public int CreateItem(Vector2 pos, ItemType pt, int r, int c)
        {
            if (this.num_items < ItemManager.MAX_ITEMS)
            {
                if (this.next_item < 0)
                {
                    this.FindNextItem();
                }
                this.item[this.next_item].Create(pos, this.next_item, pt, r, c);
                this.num_items++;
                int slot = this.next_item;
                this.FindNextItem();
                return slot;
            }
            return -1;
        }

        /// <summary>
        /// Picks the lowest-index dead slot by a linear scan, or -1 when the pool is full.
        /// </summary>
        public void FindNextItem()
        {
            if (this.num_items < ItemManager.MAX_ITEMS)
            {
                for (int i = 0; i < ItemManager.MAX_ITEMS; i++)
                {
                    if (!this.item[i].alive)
                    {
                        this.next_item = i;
                        return;
                    }
                }
            }
            else
            {
                this.next_item = -1;
            }
        }

        public void Update()
        {
            for (int i = 0; i < ItemManager.MAX_ITEMS; i++)
            {
                if (this.item[i].alive)
                {
                    this.item[i].Update();
                    if (!this.item[i].locked)
                    {
                        this.item[i].CollideWithPlayers();
                    }
                }
            }
        }

        /// <summary>
        /// Returns 1 if any powerup is alive and 0 otherwise; it stops at the first one found
        /// rather than counting.
        /// </summary>
        public int CurrentPowerups()
        {
            for (int i = 0; i < ItemManager.MAX_ITEMS; i++)
            {
                if (this.item[i].alive && (this.item[i].type == ItemType.POWERUP_BOMB || this.item[i].type == ItemType.POWERUP_SHIELD || this.item[i].type == ItemType.POWERUP_ORB))
                {
                    return 1;
                }
            }
            return 0;
        }
    }
}
