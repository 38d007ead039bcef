using UnityEngine;


namespace FlailRider
{
    [System.Serializable]
    public class Item
    {
        // Fields

        /// <summary>
        /// Type of the drop item - we gonna compare this value in the ItemDrop prefab/instantiate to know which texture to load and which variables to change in the gamecode
        /// </summary>
        public ItemTypes type;


        /// <summary>
        /// Base chance of the item drop to drop (e.g probability to drop on each tile)
        /// </summary>
        public float baseChance;

        /// <summary>
        /// Multiplier of the base chance
        /// </summary>
        [HideInInspector]
        public float multiplier;

        /// <summary>
        /// Static, so it is shared by every Item, and the parameterless constructor resets it to 0
        /// for all.
        /// </summary>
        public static float lastTimeDropped;

        private float baseWeight = 1f;

        private float currentWeight = 1f;

        private int buildingsDestroyedSinceLastDrop;

        public int destroyedBuildingsRequired = 1;

        /// <summary>
        /// Constructors
        /// </summary>
        public Item()
        {
            type = ItemTypes.None;
            this.baseChance = 0f;
            lastTimeDropped = 0f;
            multiplier = 1f;
            canDrop = false;
        }

        public Item(ItemTypes type, float chance = 25f)
        {
            this.type = type;
            this.baseChance = chance;
            multiplier = 1f;
            canDrop = false;
        }

        public bool canDrop
        {
            get;
            private set;
        }

        public void Reset()
        {
            canDrop = false;
            buildingsDestroyedSinceLastDrop = 0;
        }

        /// <summary>
        /// At least the required number: with the default requirement of 1, one destroyed building
        /// is enough.
        /// </summary>
        public bool CanDrop(int buildingsDestroyed)
        {
            return buildingsDestroyed >= destroyedBuildingsRequired;
        }

        /// <summary>
        /// With a requirement of 3, canDrop becomes true on the third destroyed building and stays
        /// true until Dropped or Reset.
        /// </summary>
        public void BuildingDestroyed()
        {
            buildingsDestroyedSinceLastDrop++;
            canDrop = buildingsDestroyedSinceLastDrop >= destroyedBuildingsRequired;
        }

        public void Dropped()
        {
            Reset();
        }
    }

}
