/*
 * Declares the game's whole Soomla store catalog. It holds one hundred character goods, each sold
 * once through the platform app store, and one category that groups them. Each character is
 * defined by two string constants, its Soomla item ID and its store product ID, and by a static
 * LifetimeVG built from them with a market price of 1.99. The IStoreAssets methods hand these
 * static objects to Soomla: GetGoods returns every good, GetCategories returns the one category
 * listing the same IDs in the same order, and the currency and pack methods return empty arrays.
 * GetVersion's number is how Soomla learns that this catalog has changed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ElneRex.Store
{
    /// <summary>
    /// Implements Soomla's IStoreAssets, so an instance is the object given to Soomla when the
    /// store is set up. It holds no instance state. Every method returns either a constant or a new
    /// array built from the static fields, so all instances give the same answers. Adding a
    /// character takes four matching edits: the constants and the good, an entry in the category
    /// list, an entry in GetGoods, and a new number from GetVersion.
    /// </summary>
    public class FatStore : Soomla.Store.IStoreAssets
    {
        // CHARACTERS

        public const string CHARACTER_CLARA_ITEM_ID = "br_clara";
        /// <summary>
        /// PurchaseWithMarket sends this product ID to the platform store, which must have a
        /// matching in-app product for the purchase to be recognised. It holds the same text as the
        /// item ID above, but the two are separate constants. Soomla uses the item ID in its own
        /// inventory and category, and uses the product ID only when talking to the market.
        /// </summary>
        public const string CHARACTER_CLARA_PRODUCT_ID = "br_clara";
        /// <summary>
        /// First good in both GetGoods and the category list, at index 0. As a LifetimeVG it is
        /// bought once and then kept, not used up. Named arguments keep each of the four
        /// constructor values labelled, so their order in the call does not matter.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_CLARA_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Clara",
                description: "Blocky Clara",
                itemId: CHARACTER_CLARA_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_CLARA_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// Every item ID here is a compile-time const, so C# copies the literal into any assembly
        /// that uses it. Changing the text therefore means recompiling those callers as well as
        /// this class.
        /// </summary>
        public const string CHARACTER_WIZARD_ITEM_ID = "br_wizard";
        public const string CHARACTER_WIZARD_PRODUCT_ID = "br_wizard";
        /// <summary>
        /// Index 1 in both lists. The name and description are display text only. Soomla identifies
        /// the good by its item ID, so the display strings can be edited without changing which
        /// item a player owns.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_WIZARD_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Wizard",
                description: "Blocky Wizard",
                itemId: CHARACTER_WIZARD_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_WIZARD_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// The item ID is br_fool while the display name is Mr Y. Code that checks ownership of
        /// this character must use this constant, not anything built from the shown name.
        /// </summary>
        public const string CHARACTER_FOOL_ITEM_ID = "br_fool";
        public const string CHARACTER_FOOL_PRODUCT_ID = "br_fool";
        public static Soomla.Store.LifetimeVG CHARACTER_FOOL_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Mr Y",
                description: "Blocky Mr Y",
                itemId: CHARACTER_FOOL_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_FOOL_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_GHOST_ITEM_ID = "br_ghost";
        public const string CHARACTER_GHOST_PRODUCT_ID = "br_ghost";
        /// <summary>
        /// marketPrice is the same 1.99 in every good. The product ID ties the good to the store's
        /// own listing, and that listing sets the amount actually charged.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_GHOST_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Ghost",
                description: "Blocky Ghost",
                itemId: CHARACTER_GHOST_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_GHOST_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_NINJA_ITEM_ID = "br_ninja";
        public const string CHARACTER_NINJA_PRODUCT_ID = "br_ninja";
        /// <summary>
        /// A static field initializer runs once, when the type is first used. This LifetimeVG
        /// object is therefore shared, and GetGoods returns the same object on every call.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_NINJA_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Ninja",
                description: "Blocky Ninja",
                itemId: CHARACTER_NINJA_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_NINJA_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// Soomla records the player's balance for the good under this item ID. The category list
        /// refers to the good only through this string.
        /// </summary>
        public const string CHARACTER_LUNA_ITEM_ID = "br_luna";
        public const string CHARACTER_LUNA_PRODUCT_ID = "br_luna";
        public static Soomla.Store.LifetimeVG CHARACTER_LUNA_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Luna",
                description: "Blocky Luna",
                itemId: CHARACTER_LUNA_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_LUNA_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_DASH_ITEM_ID = "br_dash";
        public const string CHARACTER_DASH_PRODUCT_ID = "br_dash";
        /// <summary>
        /// Display name Agent Dash, ID br_dash. Seventh good, index 6, in both GetGoods and the
        /// category, which follow the same declaration order.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_DASH_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Agent Dash",
                description: "Blocky Agent Dash",
                itemId: CHARACTER_DASH_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_DASH_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// Item IDs must be unique across all hundred goods. Soomla looks goods up by this ID, so a
        /// duplicate would leave two goods sharing one key.
        /// </summary>
        public const string CHARACTER_PIRATE_ITEM_ID = "br_pirate";
        public const string CHARACTER_PIRATE_PRODUCT_ID = "br_pirate";
        public static Soomla.Store.LifetimeVG CHARACTER_PIRATE_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Pirate",
                description: "Blocky Pirate",
                itemId: CHARACTER_PIRATE_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_PIRATE_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_BABY_ITEM_ID = "br_baby";
        public const string CHARACTER_BABY_PRODUCT_ID = "br_baby";
        /// <summary>
        /// PurchaseWithMarket means the good is paid for with real money through the platform
        /// store. GetCurrencies returns no currencies, so no in-game currency can buy it.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_BABY_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Baby",
                description: "Blocky Baby",
                itemId: CHARACTER_BABY_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_BABY_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_SPARKLES_ITEM_ID = "br_sparkles";
        public const string CHARACTER_SPARKLES_PRODUCT_ID = "br_sparkles";
        /// <summary>
        /// Tenth good, index 9. Its place in GetGoods matches its place in the category list, as it
        /// does for every good here.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_SPARKLES_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Mr Sparkels",
                description: "Blocky Mr Sparkles",
                itemId: CHARACTER_SPARKLES_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_SPARKLES_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// Used by the good below and by the category list. Naming the same constant in both places
        /// means the category names an ID that GetGoods really supplies, and a mistyped constant
        /// name fails at compile time instead of at runtime.
        /// </summary>
        public const string CHARACTER_KITTEN_ITEM_ID = "br_kitten";
        public const string CHARACTER_KITTEN_PRODUCT_ID = "br_kitten";
        public static Soomla.Store.LifetimeVG CHARACTER_KITTEN_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Kitten",
                description: "Blocky Kitten",
                itemId: CHARACTER_KITTEN_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_KITTEN_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_CRAB_ITEM_ID = "br_crab";
        public const string CHARACTER_CRAB_PRODUCT_ID = "br_crab";
        /// <summary>
        /// The constructor call runs inside a static field initializer, that is, during type
        /// initialization. If it threw, the error would surface as a TypeInitializationException on
        /// first use of FatStore, not at the point of purchase.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_CRAB_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Crab",
                description: "Blocky Crab",
                itemId: CHARACTER_CRAB_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_CRAB_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// For this good, as for every other good here, the item ID and product ID are the same
        /// text. One string therefore names the character both inside Soomla and in the store
        /// listing.
        /// </summary>
        public const string CHARACTER_PANDA_ITEM_ID = "br_panda";
        public const string CHARACTER_PANDA_PRODUCT_ID = "br_panda";
        public static Soomla.Store.LifetimeVG CHARACTER_PANDA_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Panda",
                description: "Blocky Panda",
                itemId: CHARACTER_PANDA_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_PANDA_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_CHEERLEADER_ITEM_ID = "br_cheerleader";
        public const string CHARACTER_CHEERLEADER_PRODUCT_ID = "br_cheerleader";
        /// <summary>
        /// Good 14 of 100, index 13. The only purchase offered is through the market at 1.99. The
        /// price literal belongs to this good alone, so changing it here affects no other
        /// character.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_CHEERLEADER_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Cheerleader",
                description: "Blocky Cheerleader",
                itemId: CHARACTER_CHEERLEADER_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_CHEERLEADER_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// br_mummy is the key the rest of the game sees. The display name passed below is separate
        /// text and does not affect the key.
        /// </summary>
        public const string CHARACTER_MUMMY_ITEM_ID = "br_mummy";
        public const string CHARACTER_MUMMY_PRODUCT_ID = "br_mummy";
        public static Soomla.Store.LifetimeVG CHARACTER_MUMMY_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Mumy",
                description: "Blocky Mummy",
                itemId: CHARACTER_MUMMY_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_MUMMY_PRODUCT_ID,
                    marketPrice: 1.99));
                    
        public const string CHARACTER_PRINCESS_ITEM_ID = "br_princess";
        public const string CHARACTER_PRINCESS_PRODUCT_ID = "br_princess";
        /// <summary>
        /// A lifetime good: once the market purchase succeeds, Soomla keeps it owned, so the
        /// character stays unlocked instead of being spent.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_PRINCESS_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Princess",
                description: "Blocky Princess",
                itemId: CHARACTER_PRINCESS_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_PRINCESS_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// Soomla matches goods by this ID. If the text changed, it would name a different item,
        /// and a player who bought br_monkey would not own the new one.
        /// </summary>
        public const string CHARACTER_MONKEY_ITEM_ID = "br_monkey";
        public const string CHARACTER_MONKEY_PRODUCT_ID = "br_monkey";
        public static Soomla.Store.LifetimeVG CHARACTER_MONKEY_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Monkey",
                description: "Blocky Monkey",
                itemId: CHARACTER_MONKEY_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_MONKEY_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_RAPTOR_ITEM_ID = "br_raptor";
        public const string CHARACTER_RAPTOR_PRODUCT_ID = "br_raptor";
        /// <summary>
        /// Index 17 in both GetGoods and the category list. The two lists are written in the same
        /// order, so they always show the same sequence.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_RAPTOR_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Raptor",
                description: "Blocky Raptor",
                itemId: CHARACTER_RAPTOR_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_RAPTOR_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// br_robot and br_robotm are different items. The second belongs to the Robot Man good
        /// further down, and each has its own purchase.
        /// </summary>
        public const string CHARACTER_ROBOT_ITEM_ID = "br_robot";
        public const string CHARACTER_ROBOT_PRODUCT_ID = "br_robot";
        public static Soomla.Store.LifetimeVG CHARACTER_ROBOT_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Robot",
                description: "Blocky Robot",
                itemId: CHARACTER_ROBOT_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_ROBOT_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_VIKING_ITEM_ID = "br_viking";
        public const string CHARACTER_VIKING_PRODUCT_ID = "br_viking";
        /// <summary>
        /// Of the named arguments, name and description are shown to players, itemId ties the good
        /// to Soomla's inventory, and purchaseType sets how it is paid for.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_VIKING_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Viking",
                description: "Blocky Viking",
                itemId: CHARACTER_VIKING_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_VIKING_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// br_pig is a separate item from br_pigsi further down. ID lookups compare whole strings,
        /// so a shared prefix does not link the two goods.
        /// </summary>
        public const string CHARACTER_PIG_ITEM_ID = "br_pig";
        public const string CHARACTER_PIG_PRODUCT_ID = "br_pig";
        public static Soomla.Store.LifetimeVG CHARACTER_PIG_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Pig",
                description: "Blocky Pig",
                itemId: CHARACTER_PIG_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_PIG_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_GORILLA_ITEM_ID = "br_gorilla";
        public const string CHARACTER_GORILLA_PRODUCT_ID = "br_gorilla";
        /// <summary>
        /// Index 21. The PurchaseWithMarket object is created inline, so each good has its own
        /// purchase object rather than sharing one.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_GORILLA_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Gorilla",
                description: "Blocky Gorilla",
                itemId: CHARACTER_GORILLA_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_GORILLA_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// The product ID sent to the app store. Because it is a const string, a mismatch with the
        /// store listing shows up only at runtime, never at compile time.
        /// </summary>
        public const string CHARACTER_DUCKLING_ITEM_ID = "br_duckling";
        public const string CHARACTER_DUCKLING_PRODUCT_ID = "br_duckling";
        public static Soomla.Store.LifetimeVG CHARACTER_DUCKLING_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Duckling",
                description: "Blocky Duckling",
                itemId: CHARACTER_DUCKLING_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_DUCKLING_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_FROG_ITEM_ID = "br_frog";
        public const string CHARACTER_FROG_PRODUCT_ID = "br_frog";
        /// <summary>
        /// Public and static, so other code can reach it as FatStore.CHARACTER_FROG_GOOD without
        /// creating a FatStore. GetGoods reads the field each time it is called.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_FROG_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Frog",
                description: "Blocky Frog",
                itemId: CHARACTER_FROG_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_FROG_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// Both IDs hold the same literal text. If the store listing ever needs a different product
        /// ID, only the PRODUCT_ID constant should change, which leaves the Soomla item ID and the
        /// recorded ownership as they are.
        /// </summary>
        public const string CHARACTER_WRESTLER_ITEM_ID = "br_wrestler";
        public const string CHARACTER_WRESTLER_PRODUCT_ID = "br_wrestler";
        public static Soomla.Store.LifetimeVG CHARACTER_WRESTLER_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Wrestler",
                description: "Blocky Wrestler",
                itemId: CHARACTER_WRESTLER_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_WRESTLER_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_CURSOR_ITEM_ID = "br_cursor";
        public const string CHARACTER_CURSOR_PRODUCT_ID = "br_cursor";
        /// <summary>
        /// Index 25. The description is the word Blocky followed by the display name.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_CURSOR_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Cursor",
                description: "Blocky Cursor",
                itemId: CHARACTER_CURSOR_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_CURSOR_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// br_elf is one of the shorter IDs. Item IDs vary in length, and nothing in this class
        /// depends on their form beyond being unique.
        /// </summary>
        public const string CHARACTER_ELF_ITEM_ID = "br_elf";
        public const string CHARACTER_ELF_PRODUCT_ID = "br_elf";
        public static Soomla.Store.LifetimeVG CHARACTER_ELF_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Elf",
                description: "Blocky Elf",
                itemId: CHARACTER_ELF_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_ELF_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_FOOTBALLER_ITEM_ID = "br_footballer";
        public const string CHARACTER_FOOTBALLER_PRODUCT_ID = "br_footballer";
        /// <summary>
        /// br_footballer and br_soccer are separate goods, each with its own ID and its own market
        /// purchase.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_FOOTBALLER_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Footballer",
                description: "Blocky Footballer",
                itemId: CHARACTER_FOOTBALLER_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_FOOTBALLER_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// Passed unchanged to the market purchase, so it must match the store listing exactly.
        /// </summary>
        public const string CHARACTER_BRIDE_ITEM_ID = "br_bride";
        public const string CHARACTER_BRIDE_PRODUCT_ID = "br_bride";
        public static Soomla.Store.LifetimeVG CHARACTER_BRIDE_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Bride",
                description: "Blocky Bride",
                itemId: CHARACTER_BRIDE_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_BRIDE_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_ROBINHOOD_ITEM_ID = "br_robinhood";
        public const string CHARACTER_ROBINHOOD_PRODUCT_ID = "br_robinhood";
        /// <summary>
        /// The display name has a space and the ID br_robinhood has none. The name is free display
        /// text and can change; the ID cannot change without creating a new item.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_ROBINHOOD_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Robin Hood",
                description: "Blocky Robin Hood",
                itemId: CHARACTER_ROBINHOOD_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_ROBINHOOD_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_BARRY_ITEM_ID = "br_barry";
        public const string CHARACTER_BARRY_PRODUCT_ID = "br_barry";
        /// <summary>
        /// Index 30. The display text is two words while the ID is br_barry; only the ID identifies
        /// the good.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_BARRY_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Barry Putter",
                description: "Blocky Barry Putter",
                itemId: CHARACTER_BARRY_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_BARRY_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_PUNK_ITEM_ID = "br_punk";
        public const string CHARACTER_PUNK_PRODUCT_ID = "br_punk";
        /// <summary>
        /// A character is three members: item ID, product ID and good. When a block is copied to
        /// add a character, all three constant references inside the good must be renamed, or the
        /// new good will point at this character's IDs.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_PUNK_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Punk",
                description: "Blocky Punk",
                itemId: CHARACTER_PUNK_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_PUNK_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_YETI_ITEM_ID = "br_yeti";
        public const string CHARACTER_YETI_PRODUCT_ID = "br_yeti";
        /// <summary>
        /// Index 32. marketPrice is a double, so 1.99 is held as the nearest binary value. The
        /// amount charged comes from the store listing for the product ID.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_YETI_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Yeti",
                description: "Blocky Yeti",
                itemId: CHARACTER_YETI_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_YETI_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_SOCCER_ITEM_ID = "br_soccer";
        public const string CHARACTER_SOCCER_PRODUCT_ID = "br_soccer";
        /// <summary>
        /// Display name Soccer Player, ID br_soccer, good 34 of 100. Its description adds Blocky to
        /// the full two-word name.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_SOCCER_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Soccer Player",
                description: "Blocky Soccer Player",
                itemId: CHARACTER_SOCCER_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_SOCCER_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// The stored value is br_animeg. Code outside this class should use the constant rather
        /// than retyping the string, because only the exact literal matches.
        /// </summary>
        public const string CHARACTER_ANIMEGIRL_ITEM_ID = "br_animeg";
        public const string CHARACTER_ANIMEGIRL_PRODUCT_ID = "br_animeg";
        public static Soomla.Store.LifetimeVG CHARACTER_ANIMEGIRL_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Anime Girl",
                description: "Blocky Anime Girl",
                itemId: CHARACTER_ANIMEGIRL_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_ANIMEGIRL_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// The value is br_robotm, with the letter m as part of the literal. It is a separate item
        /// from br_robot above.
        /// </summary>
        public const string CHARACTER_ROBOTMAN_ITEM_ID = "br_robotm";
        public const string CHARACTER_ROBOTMAN_PRODUCT_ID = "br_robotm";
        public static Soomla.Store.LifetimeVG CHARACTER_ROBOTMAN_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Robot Man",
                description: "Blocky Robot Man",
                itemId: CHARACTER_ROBOTMAN_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_ROBOTMAN_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// br_armym is the literal ID. The category and GetGoods reach it only through this
        /// constant.
        /// </summary>
        public const string CHARACTER_ARMYMAN_ITEM_ID = "br_armym";
        public const string CHARACTER_ARMYMAN_PRODUCT_ID = "br_armym";
        public static Soomla.Store.LifetimeVG CHARACTER_ARMYMAN_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Army Man",
                description: "Blocky Army Man",
                itemId: CHARACTER_ARMYMAN_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_ARMYMAN_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_FOX_ITEM_ID = "br_fox";
        public const string CHARACTER_FOX_PRODUCT_ID = "br_fox";
        /// <summary>
        /// Good 38 of 100. GetCurrencyPacks returns nothing, and this good grants no currency;
        /// buying it only sets its own ownership.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_FOX_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Fox",
                description: "Blocky Fox",
                itemId: CHARACTER_FOX_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_FOX_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// The literal is br_halfing. Soomla and the store know the item only by this exact text,
        /// so lookups must use the constant, not a string built from the display name.
        /// </summary>
        public const string CHARACTER_HALFLING_ITEM_ID = "br_halfing";
        public const string CHARACTER_HALFLING_PRODUCT_ID = "br_halfing";
        public static Soomla.Store.LifetimeVG CHARACTER_HALFLING_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Halfling",
                description: "Blocky Halfling",
                itemId: CHARACTER_HALFLING_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_HALFLING_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_BOXER_ITEM_ID = "br_boxer";
        public const string CHARACTER_BOXER_PRODUCT_ID = "br_boxer";
        /// <summary>
        /// Static initializers run in declaration order. Every ID here is a const, though, so each
        /// good can use its constants no matter where they appear in the class.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_BOXER_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Boxer",
                description: "Blocky Boxer",
                itemId: CHARACTER_BOXER_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_BOXER_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_CHICKEN_ITEM_ID = "br_chicken";
        public const string CHARACTER_CHICKEN_PRODUCT_ID = "br_chicken";
        /// <summary>
        /// Shown as Roast Chicken while the ID stays br_chicken. Renaming the display text later
        /// does not change the item.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_CHICKEN_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Roast Chicken",
                description: "Blocky Roast Chicken",
                itemId: CHARACTER_CHICKEN_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_CHICKEN_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_ASTRONAUT_ITEM_ID = "br_astronaut";
        /// <summary>
        /// The product ID and item ID hold the same text. If they ever differ, the category list
        /// must keep using the ITEM_ID constant, because Soomla categories group goods by item ID.
        /// </summary>
        public const string CHARACTER_ASTRONAUT_PRODUCT_ID = "br_astronaut";
        public static Soomla.Store.LifetimeVG CHARACTER_ASTRONAUT_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Astronaut",
                description: "Blocky Astronaut",
                itemId: CHARACTER_ASTRONAUT_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_ASTRONAUT_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_WORM_ITEM_ID = "br_worm";
        public const string CHARACTER_WORM_PRODUCT_ID = "br_worm";
        /// <summary>
        /// Shown as Earthworm, with the ID br_worm. Every good here is a LifetimeVG, so none has a
        /// balance that is used up.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_WORM_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Earthworm",
                description: "Blocky Earthworm",
                itemId: CHARACTER_WORM_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_WORM_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// Soomla's category and inventory refer to goods only by ID, so each ID must be unique.
        /// br_toilet appears once in the category list, and its good appears once in GetGoods.
        /// </summary>
        public const string CHARACTER_TOILET_ITEM_ID = "br_toilet";
        public const string CHARACTER_TOILET_PRODUCT_ID = "br_toilet";
        public static Soomla.Store.LifetimeVG CHARACTER_TOILET_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Toilet",
                description: "Blocky Toilet",
                itemId: CHARACTER_TOILET_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_TOILET_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_OSTRICH_ITEM_ID = "br_ostrich";
        public const string CHARACTER_OSTRICH_PRODUCT_ID = "br_ostrich";
        /// <summary>
        /// Built once with 1.99 as its price. The same literal is repeated in every good rather
        /// than shared, so changing all prices means editing each block.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_OSTRICH_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Ostrich",
                description: "Blocky Ostrich",
                itemId: CHARACTER_OSTRICH_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_OSTRICH_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// ID br_phonebox, display name Phone Box, index 45 in both lists.
        /// </summary>
        public const string CHARACTER_PHONEBOX_ITEM_ID = "br_phonebox";
        public const string CHARACTER_PHONEBOX_PRODUCT_ID = "br_phonebox";
        public static Soomla.Store.LifetimeVG CHARACTER_PHONEBOX_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Phone Box",
                description: "Blocky Phone Box",
                itemId: CHARACTER_PHONEBOX_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_PHONEBOX_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_POO_ITEM_ID = "br_poo";
        public const string CHARACTER_POO_PRODUCT_ID = "br_poo";
        /// <summary>
        /// The good is bought through the platform market with the PRODUCT_ID constant just above.
        /// That is why this constant, and not the item ID, is passed to PurchaseWithMarket.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_POO_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Poo",
                description: "Blocky Poo",
                itemId: CHARACTER_POO_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_POO_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// Used in the good below and in the category list. GetGoods then reaches it through the
        /// good.
        /// </summary>
        public const string CHARACTER_CLOWN_ITEM_ID = "br_clown";
        public const string CHARACTER_CLOWN_PRODUCT_ID = "br_clown";
        public static Soomla.Store.LifetimeVG CHARACTER_CLOWN_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Clown",
                description: "Blocky Clown",
                itemId: CHARACTER_CLOWN_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_CLOWN_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_FRIEDEGG_ITEM_ID = "br_friedegg";
        public const string CHARACTER_FRIEDEGG_PRODUCT_ID = "br_friedegg";
        /// <summary>
        /// Display name Fried Egg, ID br_friedegg. The description is free text and plays no part
        /// in identifying the good.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_FRIEDEGG_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Fried Egg",
                description: "Blocky Fried Egg",
                itemId: CHARACTER_FRIEDEGG_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_FRIEDEGG_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// Index 49, the middle of the hundred goods in both lists.
        /// </summary>
        public const string CHARACTER_POPSTAR_ITEM_ID = "br_popstar";
        public const string CHARACTER_POPSTAR_PRODUCT_ID = "br_popstar";
        public static Soomla.Store.LifetimeVG CHARACTER_POPSTAR_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Popstar",
                description: "Blocky Popstar",
                itemId: CHARACTER_POPSTAR_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_POPSTAR_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_PRESIDENT_ITEM_ID = "br_president";
        public const string CHARACTER_PRESIDENT_PRODUCT_ID = "br_president";
        /// <summary>
        /// Shown as Mr President, with the ID br_president. The display title and the ID are
        /// independent values.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_PRESIDENT_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Mr President",
                description: "Blocky Mr President",
                itemId: CHARACTER_PRESIDENT_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_PRESIDENT_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// br_nun and the other short IDs are as valid as long ones. The store and Soomla compare
        /// them as whole strings.
        /// </summary>
        public const string CHARACTER_NUN_ITEM_ID = "br_nun";
        public const string CHARACTER_NUN_PRODUCT_ID = "br_nun";
        public static Soomla.Store.LifetimeVG CHARACTER_NUN_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Nun",
                description: "Blocky Nun",
                itemId: CHARACTER_NUN_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_NUN_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_REALBOY_ITEM_ID = "br_realboy";
        public const string CHARACTER_REALBOY_PRODUCT_ID = "br_realboy";
        /// <summary>
        /// Good 53 of 100. Its purchase object is created inside the good's initializer and belongs
        /// to this good alone.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_REALBOY_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Real Boy",
                description: "Blocky Real Boy",
                itemId: CHARACTER_REALBOY_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_REALBOY_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// The value br_advgirl is the constant's name in lower case. The display name Adv Girl is
        /// separate text.
        /// </summary>
        public const string CHARACTER_ADVGIRL_ITEM_ID = "br_advgirl";
        public const string CHARACTER_ADVGIRL_PRODUCT_ID = "br_advgirl";
        public static Soomla.Store.LifetimeVG CHARACTER_ADVGIRL_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Adv Girl",
                description: "Blocky Adv Girl",
                itemId: CHARACTER_ADVGIRL_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_ADVGIRL_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_RILEY_ITEM_ID = "br_riley";
        public const string CHARACTER_RILEY_PRODUCT_ID = "br_riley";
        /// <summary>
        /// Shown as Agent Riley, with the ID br_riley. br_agent and br_dash are separate goods with
        /// their own purchases.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_RILEY_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Agent Riley",
                description: "Blocky Agent Riley",
                itemId: CHARACTER_RILEY_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_RILEY_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// Index 55. Each product ID here equals its item ID, so a purchase reported by the store
        /// carries the same text that Soomla uses for the good.
        /// </summary>
        public const string CHARACTER_PUG_ITEM_ID = "br_pug";
        public const string CHARACTER_PUG_PRODUCT_ID = "br_pug";
        public static Soomla.Store.LifetimeVG CHARACTER_PUG_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Pug",
                description: "Blocky Pug",
                itemId: CHARACTER_PUG_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_PUG_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_NOTHING_ITEM_ID = "br_nothing";
        public const string CHARACTER_NOTHING_PRODUCT_ID = "br_nothing";
        /// <summary>
        /// A normal good like all the others: a LifetimeVG sold for 1.99, listed in the category
        /// and in GetGoods.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_NOTHING_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Nothing",
                description: "Blocky Nothing",
                itemId: CHARACTER_NOTHING_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_NOTHING_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// The value is br_j. Short IDs like this one and br_v are still unique in the catalog,
        /// which is the only rule these lists place on them.
        /// </summary>
        public const string CHARACTER_J_ITEM_ID = "br_j";
        public const string CHARACTER_J_PRODUCT_ID = "br_j";
        public static Soomla.Store.LifetimeVG CHARACTER_J_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "J",
                description: "Blocky J",
                itemId: CHARACTER_J_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_J_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_V_ITEM_ID = "br_v";
        public const string CHARACTER_V_PRODUCT_ID = "br_v";
        /// <summary>
        /// Index 58. br_v differs from br_j by one character, but both lists use constants, so a
        /// typo becomes a compile error rather than an entry pointing at the wrong good.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_V_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "V",
                description: "Blocky V",
                itemId: CHARACTER_V_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_V_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// br_eggs is its own item, separate from br_friedegg. Index 59 in both lists.
        /// </summary>
        public const string CHARACTER_EGGS_ITEM_ID = "br_eggs";
        public const string CHARACTER_EGGS_PRODUCT_ID = "br_eggs";
        public static Soomla.Store.LifetimeVG CHARACTER_EGGS_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Eggs",
                description: "Blocky Eggs",
                itemId: CHARACTER_EGGS_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_EGGS_PRODUCT_ID,
                    marketPrice: 1.99));

        public const string CHARACTER_MAX_ITEM_ID = "br_max";
        public const string CHARACTER_MAX_PRODUCT_ID = "br_max";
        /// <summary>
        /// In GetGoods this ends a group of three entries, after which the groups of four resume.
        /// The blank lines in that array mean nothing to Soomla.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_MAX_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Max",
                description: "Blocky Max",
                itemId: CHARACTER_MAX_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_MAX_PRODUCT_ID,
                    marketPrice: 1.99));

        /// <summary>
        /// Index 61, first of the next visual group in GetGoods. The category list names the good
        /// through this item ID.
        /// </summary>
        public const string CHARACTER_ANT_ITEM_ID = "br_ant";
        public const string CHARACTER_ANT_PRODUCT_ID = "br_ant";
        public static Soomla.Store.LifetimeVG CHARACTER_ANT_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Ant",
                description: "Blocky Ant",
                itemId: CHARACTER_ANT_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_ANT_PRODUCT_ID,
                    marketPrice: 1.99));
                    
        public const string CHARACTER_FREEDOM_ITEM_ID = "br_freedom";
        public const string CHARACTER_FREEDOM_PRODUCT_ID = "br_freedom";
        /// <summary>
        /// Good 63 of 100, sold once through the market like the rest.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_FREEDOM_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Freedom",
                description: "Blocky Freedom",
                itemId: CHARACTER_FREEDOM_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_FREEDOM_PRODUCT_ID,
                    marketPrice: 1.99));
                    
        public const string CHARACTER_ORC_ITEM_ID = "br_orc";
        public const string CHARACTER_ORC_PRODUCT_ID = "br_orc";
        /// <summary>
        /// Index 63. The next block follows with no blank line between them; layout does not affect
        /// initialization, which runs in declaration order.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_ORC_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Orc",
                description: "Blocky Orc",
                itemId: CHARACTER_ORC_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_ORC_PRODUCT_ID,
                    marketPrice: 1.99));
        /// <summary>
        /// The literal br_wwolf and the display name WWolf are used exactly as given. The ID is
        /// lower case and the name keeps its capitals.
        /// </summary>
        public const string CHARACTER_WWOLF_ITEM_ID = "br_wwolf";
        public const string CHARACTER_WWOLF_PRODUCT_ID = "br_wwolf";
        public static Soomla.Store.LifetimeVG CHARACTER_WWOLF_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "WWolf",
                description: "Blocky WWolf",
                itemId: CHARACTER_WWOLF_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_WWOLF_PRODUCT_ID,
                    marketPrice: 1.99));
                    
        public const string CHARACTER_SAGE_ITEM_ID = "br_sage";
        public const string CHARACTER_SAGE_PRODUCT_ID = "br_sage";
        /// <summary>
        /// Index 65. The category list and GetGoods both put it at this same position.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_SAGE_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Sage",
                description: "Blocky Sage",
                itemId: CHARACTER_SAGE_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_SAGE_PRODUCT_ID,
                    marketPrice: 1.99));
        /// <summary>
        /// br_pigsi is a separate item from br_pig. An exact-match lookup on either returns only
        /// its own good.
        /// </summary>
        public const string CHARACTER_PIGSI_ITEM_ID = "br_pigsi";
        public const string CHARACTER_PIGSI_PRODUCT_ID = "br_pigsi";
        public static Soomla.Store.LifetimeVG CHARACTER_PIGSI_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Pigsi",
                description: "Blocky Pigsi",
                itemId: CHARACTER_PIGSI_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_PIGSI_PRODUCT_ID,
                    marketPrice: 1.99));
        public const string CHARACTER_SHA_ITEM_ID = "br_sha";
        public const string CHARACTER_SHA_PRODUCT_ID = "br_sha";
        /// <summary>
        /// Good 68 of 100, priced at 1.99 through the market.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_SHA_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Sha",
                description: "Blocky Sha",
                itemId: CHARACTER_SHA_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_SHA_PRODUCT_ID,
                    marketPrice: 1.99));
        public const string CHARACTER_TRIP_ITEM_ID = "br_trip";
        /// <summary>
        /// Matching the product ID to the item ID is a pattern kept across this catalog; Soomla
        /// takes the two as separate values, so they could differ.
        /// </summary>
        public const string CHARACTER_TRIP_PRODUCT_ID = "br_trip";
        public static Soomla.Store.LifetimeVG CHARACTER_TRIP_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Trip",
                description: "Blocky Trip",
                itemId: CHARACTER_TRIP_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_TRIP_PRODUCT_ID,
                    marketPrice: 1.99));
        public const string CHARACTER_OLIOCTO_ITEM_ID = "br_oliocto";
        public const string CHARACTER_OLIOCTO_PRODUCT_ID = "br_oliocto";
        /// <summary>
        /// Index 69. The good sits in a public static field so other code can reach it directly,
        /// and GetGoods returns that same object.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_OLIOCTO_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Oliocto",
                description: "Blocky Oliocto",
                itemId: CHARACTER_OLIOCTO_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_OLIOCTO_PRODUCT_ID,
                    marketPrice: 1.99));
        /// <summary>
        /// br_agent is separate from the Agent Dash and Agent Riley goods, whose IDs are br_dash
        /// and br_riley.
        /// </summary>
        public const string CHARACTER_AGENT_ITEM_ID = "br_agent";
        public const string CHARACTER_AGENT_PRODUCT_ID = "br_agent";
        public static Soomla.Store.LifetimeVG CHARACTER_AGENT_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Agent",
                description: "Blocky Agent",
                itemId: CHARACTER_AGENT_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_AGENT_PRODUCT_ID,
                    marketPrice: 1.99));
        public const string CHARACTER_ELPRES_ITEM_ID = "br_elpres";
        public const string CHARACTER_ELPRES_PRODUCT_ID = "br_elpres";
        /// <summary>
        /// Good 72 of 100. The name and description text are passed straight into the LifetimeVG.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_ELPRES_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Elpres",
                description: "Blocky Elpres",
                itemId: CHARACTER_ELPRES_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_ELPRES_PRODUCT_ID,
                    marketPrice: 1.99));
        /// <summary>
        /// The item ID for this good. Its place in the category list, index 72, matches its place
        /// in GetGoods.
        /// </summary>
        public const string CHARACTER_MIMI_ITEM_ID = "br_mimi";
        public const string CHARACTER_MIMI_PRODUCT_ID = "br_mimi";
        public static Soomla.Store.LifetimeVG CHARACTER_MIMI_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Mimi",
                description: "Blocky Mimi",
                itemId: CHARACTER_MIMI_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_MIMI_PRODUCT_ID,
                    marketPrice: 1.99));
        public const string CHARACTER_BEESUIT_ITEM_ID = "br_beesuit";
        public const string CHARACTER_BEESUIT_PRODUCT_ID = "br_beesuit";
        /// <summary>
        /// Starts a group of four in GetGoods. Each group is only formatting; Soomla receives one
        /// flat array of 100 goods.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_BEESUIT_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Beesuit",
                description: "Blocky Beesuit",
                itemId: CHARACTER_BEESUIT_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_BEESUIT_PRODUCT_ID,
                    marketPrice: 1.99));
        public const string CHARACTER_BUNNY_ITEM_ID = "br_bunny";
        /// <summary>
        /// The product ID br_bunny, which the market uses to find the store listing when a purchase
        /// starts.
        /// </summary>
        public const string CHARACTER_BUNNY_PRODUCT_ID = "br_bunny";
        public static Soomla.Store.LifetimeVG CHARACTER_BUNNY_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Bunny",
                description: "Blocky Bunny",
                itemId: CHARACTER_BUNNY_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_BUNNY_PRODUCT_ID,
                    marketPrice: 1.99));
        public const string CHARACTER_FAIRY_ITEM_ID = "br_fairy";
        public const string CHARACTER_FAIRY_PRODUCT_ID = "br_fairy";
        /// <summary>
        /// A lifetime good bought with real money. No currencies or currency packs are defined, so
        /// market purchase is the only purchase type given for it.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_FAIRY_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Fairy",
                description: "Blocky Fairy",
                itemId: CHARACTER_FAIRY_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_FAIRY_PRODUCT_ID,
                    marketPrice: 1.99));
        public const string CHARACTER_SUPERHERO_ITEM_ID = "br_superhero";
        public const string CHARACTER_SUPERHERO_PRODUCT_ID = "br_superhero";
        /// <summary>
        /// Index 76. Like every good, it is built from two constants and a fixed price, with
        /// nothing computed at runtime.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_SUPERHERO_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Superhero",
                description: "Blocky Superhero",
                itemId: CHARACTER_SUPERHERO_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_SUPERHERO_PRODUCT_ID,
                    marketPrice: 1.99));
        public const string CHARACTER_SUMO_ITEM_ID = "br_sumo";
        public const string CHARACTER_SUMO_PRODUCT_ID = "br_sumo";
        /// <summary>
        /// Good 78 of 100, index 77, bought once through the market.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_SUMO_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Sumo",
                description: "Blocky Sumo",
                itemId: CHARACTER_SUMO_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_SUMO_PRODUCT_ID,
                    marketPrice: 1.99));
        public const string CHARACTER_LLAMA_ITEM_ID = "br_llama";
        public const string CHARACTER_LLAMA_PRODUCT_ID = "br_llama";
        public static Soomla.Store.LifetimeVG CHARACTER_LLAMA_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Llama",
                description: "Blocky Llama",
                itemId: CHARACTER_LLAMA_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_LLAMA_PRODUCT_ID,
                    marketPrice: 1.99));
        /// <summary>
        /// br_back is an ordinary item ID; Soomla gives no special meaning to the word.
        /// </summary>
        public const string CHARACTER_BACK_ITEM_ID = "br_back";
        public const string CHARACTER_BACK_PRODUCT_ID = "br_back";
        public static Soomla.Store.LifetimeVG CHARACTER_BACK_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Back",
                description: "Blocky Back",
                itemId: CHARACTER_BACK_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_BACK_PRODUCT_ID,
                    marketPrice: 1.99));
        public const string CHARACTER_GREENTOOTH_ITEM_ID = "br_greentooth";
        public const string CHARACTER_GREENTOOTH_PRODUCT_ID = "br_greentooth";
        /// <summary>
        /// Index 80. The same literal serves as the item ID and the product ID, so both change
        /// together if this text is edited.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_GREENTOOTH_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Greentooth",
                description: "Blocky Greentooth",
                itemId: CHARACTER_GREENTOOTH_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_GREENTOOTH_PRODUCT_ID,
                    marketPrice: 1.99));
        public const string CHARACTER_WINDUP_ITEM_ID = "br_windup";
        public const string CHARACTER_WINDUP_PRODUCT_ID = "br_windup";
        /// <summary>
        /// Index 81. Each good, including this one, must appear in both GetGoods and the category
        /// list to show up consistently.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_WINDUP_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Windup",
                description: "Blocky Windup",
                itemId: CHARACTER_WINDUP_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_WINDUP_PRODUCT_ID,
                    marketPrice: 1.99));
        public const string CHARACTER_VICGENT_ITEM_ID = "br_vicgent";
        public const string CHARACTER_VICGENT_PRODUCT_ID = "br_vicgent";
        /// <summary>
        /// br_vicgent is used as it stands. Only exact matches of this text find the good.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_VICGENT_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Vicgent",
                description: "Blocky Vicgent",
                itemId: CHARACTER_VICGENT_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_VICGENT_PRODUCT_ID,
                    marketPrice: 1.99));
        public const string CHARACTER_PENGUIN_ITEM_ID = "br_penguin";
        public const string CHARACTER_PENGUIN_PRODUCT_ID = "br_penguin";
        /// <summary>
        /// Index 83, the third entry of its group of four in GetGoods.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_PENGUIN_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Penguin",
                description: "Blocky Penguin",
                itemId: CHARACTER_PENGUIN_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_PENGUIN_PRODUCT_ID,
                    marketPrice: 1.99));
        public const string CHARACTER_DISCO_ITEM_ID = "br_disco";
        public const string CHARACTER_DISCO_PRODUCT_ID = "br_disco";
        /// <summary>
        /// The last good before two blank lines. The blank lines change nothing, and the next good
        /// keeps the same order in both lists.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_DISCO_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Disco",
                description: "Blocky Disco",
                itemId: CHARACTER_DISCO_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_DISCO_PRODUCT_ID,
                    marketPrice: 1.99));
                    
                    
        public const string CHARACTER_BLOB_ITEM_ID = "br_blob";
        public const string CHARACTER_BLOB_PRODUCT_ID = "br_blob";
        /// <summary>
        /// Index 85, first of its group in GetGoods. Priced at 1.99 like every good.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_BLOB_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Blob",
                description: "Blocky Blob",
                itemId: CHARACTER_BLOB_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_BLOB_PRODUCT_ID,
                    marketPrice: 1.99));
        public const string CHARACTER_CAR_ITEM_ID = "br_car";
        public const string CHARACTER_CAR_PRODUCT_ID = "br_car";
        /// <summary>
        /// br_car is a character good like the others, a LifetimeVG bought through the market.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_CAR_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Car",
                description: "Blocky Car",
                itemId: CHARACTER_CAR_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_CAR_PRODUCT_ID,
                    marketPrice: 1.99));
        public const string CHARACTER_THEFISH_ITEM_ID = "br_thefish";
        public const string CHARACTER_THEFISH_PRODUCT_ID = "br_thefish";
        /// <summary>
        /// Index 87. The display name Thefish is used as given, with Blocky added in front for the
        /// description.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_THEFISH_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Thefish",
                description: "Blocky Thefish",
                itemId: CHARACTER_THEFISH_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_THEFISH_PRODUCT_ID,
                    marketPrice: 1.99));
        /// <summary>
        /// br_scare is the item ID the category list uses for this good.
        /// </summary>
        public const string CHARACTER_SCARE_ITEM_ID = "br_scare";
        public const string CHARACTER_SCARE_PRODUCT_ID = "br_scare";
        public static Soomla.Store.LifetimeVG CHARACTER_SCARE_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Scare",
                description: "Blocky Scare",
                itemId: CHARACTER_SCARE_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_SCARE_PRODUCT_ID,
                    marketPrice: 1.99));
        public const string CHARACTER_SHEEP_ITEM_ID = "br_sheep";
        public const string CHARACTER_SHEEP_PRODUCT_ID = "br_sheep";
        /// <summary>
        /// Index 89. Sold once and then kept, as a lifetime good.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_SHEEP_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Sheep",
                description: "Blocky Sheep",
                itemId: CHARACTER_SHEEP_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_SHEEP_PRODUCT_ID,
                    marketPrice: 1.99));
        /// <summary>
        /// br_snowman is the key for this good in Soomla's inventory and in the category list.
        /// </summary>
        public const string CHARACTER_SNOWMAN_ITEM_ID = "br_snowman";
        public const string CHARACTER_SNOWMAN_PRODUCT_ID = "br_snowman";
        public static Soomla.Store.LifetimeVG CHARACTER_SNOWMAN_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Snowman",
                description: "Blocky Snowman",
                itemId: CHARACTER_SNOWMAN_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_SNOWMAN_PRODUCT_ID,
                    marketPrice: 1.99));
        public const string CHARACTER_TTRAVELLER_ITEM_ID = "br_ttraveller";
        public const string CHARACTER_TTRAVELLER_PRODUCT_ID = "br_ttraveller";
        /// <summary>
        /// Index 91. The display name TTraveller keeps the capitals of the constant, while the ID
        /// is lower case.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_TTRAVELLER_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "TTraveller",
                description: "Blocky TTraveller",
                itemId: CHARACTER_TTRAVELLER_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_TTRAVELLER_PRODUCT_ID,
                    marketPrice: 1.99));
        public const string CHARACTER_DEATH_ITEM_ID = "br_death";
        public const string CHARACTER_DEATH_PRODUCT_ID = "br_death";
        /// <summary>
        /// Index 92, the last entry of its group of four in GetGoods.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_DEATH_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Death",
                description: "Blocky Death",
                itemId: CHARACTER_DEATH_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_DEATH_PRODUCT_ID,
                    marketPrice: 1.99));
        /// <summary>
        /// br_box is a separate item from br_phonebox. Lookups compare whole IDs, so the shared
        /// ending does not link them.
        /// </summary>
        public const string CHARACTER_BOX_ITEM_ID = "br_box";
        public const string CHARACTER_BOX_PRODUCT_ID = "br_box";
        public static Soomla.Store.LifetimeVG CHARACTER_BOX_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Box",
                description: "Blocky Box",
                itemId: CHARACTER_BOX_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_BOX_PRODUCT_ID,
                    marketPrice: 1.99));
        public const string CHARACTER_LEPRA_ITEM_ID = "br_lepra";
        public const string CHARACTER_LEPRA_PRODUCT_ID = "br_lepra";
        /// <summary>
        /// Index 94, priced at 1.99 through the market.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_LEPRA_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Lepra",
                description: "Blocky Lepra",
                itemId: CHARACTER_LEPRA_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_LEPRA_PRODUCT_ID,
                    marketPrice: 1.99));
        public const string CHARACTER_ALIEN_ITEM_ID = "br_alien";
        public const string CHARACTER_ALIEN_PRODUCT_ID = "br_alien";
        /// <summary>
        /// Index 95. The same constant pattern as the other goods, with the item ID and product ID
        /// holding the same text.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_ALIEN_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Alien",
                description: "Blocky Alien",
                itemId: CHARACTER_ALIEN_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_ALIEN_PRODUCT_ID,
                    marketPrice: 1.99));
        /// <summary>
        /// br_prince is a prefix of br_princess, but the two are separate items. Only an exact
        /// string match finds either one.
        /// </summary>
        public const string CHARACTER_PRINCE_ITEM_ID = "br_prince";
        public const string CHARACTER_PRINCE_PRODUCT_ID = "br_prince";
        public static Soomla.Store.LifetimeVG CHARACTER_PRINCE_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Prince",
                description: "Blocky Prince",
                itemId: CHARACTER_PRINCE_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_PRINCE_PRODUCT_ID,
                    marketPrice: 1.99));
        public const string CHARACTER_SPARTAN_ITEM_ID = "br_spartan";
        public const string CHARACTER_SPARTAN_PRODUCT_ID = "br_spartan";
        /// <summary>
        /// Index 97, first of the final group of three in GetGoods.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_SPARTAN_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Spartan",
                description: "Blocky Spartan",
                itemId: CHARACTER_SPARTAN_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_SPARTAN_PRODUCT_ID,
                    marketPrice: 1.99));
        /// <summary>
        /// br_ghosthunter is separate from br_ghost. Each has its own market purchase and its own
        /// ownership record.
        /// </summary>
        public const string CHARACTER_GHOSTHUNTER_ITEM_ID = "br_ghosthunter";
        public const string CHARACTER_GHOSTHUNTER_PRODUCT_ID = "br_ghosthunter";
        public static Soomla.Store.LifetimeVG CHARACTER_GHOSTHUNTER_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "GhostHunter",
                description: "Blocky GhostHunter",
                itemId: CHARACTER_GHOSTHUNTER_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_GHOSTHUNTER_PRODUCT_ID,
                    marketPrice: 1.99));
        public const string CHARACTER_BEAR_ITEM_ID = "br_bear";
        public const string CHARACTER_BEAR_PRODUCT_ID = "br_bear";
        /// <summary>
        /// The last good, index 99. The category list also ends with its ID. A new character added
        /// after it must be appended in the declarations, the category list and GetGoods, in that
        /// same order.
        /// </summary>
        public static Soomla.Store.LifetimeVG CHARACTER_BEAR_GOOD =
            new Soomla.Store.LifetimeVG(
                name: "Bear",
                description: "Blocky Bear",
                itemId: CHARACTER_BEAR_ITEM_ID,
                purchaseType: new Soomla.Store.PurchaseWithMarket(
                    productId: CHARACTER_BEAR_PRODUCT_ID,
                    marketPrice: 1.99));
        // CATEGORIES

        public static Soomla.Store.VirtualCategory CHARACTERS_CATEGORY =
            new Soomla.Store.VirtualCategory(
                name: "Characters",
                itemIds: new List<string> {
                    { CHARACTER_CLARA_ITEM_ID },
                    { CHARACTER_WIZARD_ITEM_ID },
                    { CHARACTER_FOOL_ITEM_ID },
                    { CHARACTER_GHOST_ITEM_ID },
                    { CHARACTER_NINJA_ITEM_ID },
                    { CHARACTER_LUNA_ITEM_ID },
                    { CHARACTER_DASH_ITEM_ID },
                    { CHARACTER_PIRATE_ITEM_ID },
                    { CHARACTER_BABY_ITEM_ID },
                    { CHARACTER_SPARKLES_ITEM_ID },
                    { CHARACTER_KITTEN_ITEM_ID },
                    { CHARACTER_CRAB_ITEM_ID },
                    { CHARACTER_PANDA_ITEM_ID },
                    { CHARACTER_CHEERLEADER_ITEM_ID },
                    { CHARACTER_MUMMY_ITEM_ID },
                    { CHARACTER_PRINCESS_ITEM_ID },
                    { CHARACTER_MONKEY_ITEM_ID },
                    { CHARACTER_RAPTOR_ITEM_ID },
                    { CHARACTER_ROBOT_ITEM_ID },
                    { CHARACTER_VIKING_ITEM_ID },
                    { CHARACTER_PIG_ITEM_ID },
                    { CHARACTER_GORILLA_ITEM_ID },
                    { CHARACTER_DUCKLING_ITEM_ID },
                    { CHARACTER_FROG_ITEM_ID },
                    { CHARACTER_WRESTLER_ITEM_ID },
                    { CHARACTER_CURSOR_ITEM_ID },
                    { CHARACTER_ELF_ITEM_ID },
                    { CHARACTER_FOOTBALLER_ITEM_ID },
                    { CHARACTER_BRIDE_ITEM_ID },
                    { CHARACTER_ROBINHOOD_ITEM_ID },
                    { CHARACTER_BARRY_ITEM_ID },
                    { CHARACTER_PUNK_ITEM_ID },
                    { CHARACTER_YETI_ITEM_ID },
                    { CHARACTER_SOCCER_ITEM_ID },
                    { CHARACTER_ANIMEGIRL_ITEM_ID },
                    { CHARACTER_ROBOTMAN_ITEM_ID },
                    { CHARACTER_ARMYMAN_ITEM_ID },
                    { CHARACTER_FOX_ITEM_ID },
                    { CHARACTER_HALFLING_ITEM_ID },
                    { CHARACTER_BOXER_ITEM_ID },
                    { CHARACTER_CHICKEN_ITEM_ID },
                    { CHARACTER_ASTRONAUT_ITEM_ID },
                    { CHARACTER_WORM_ITEM_ID },
                    { CHARACTER_TOILET_ITEM_ID },
                    { CHARACTER_OSTRICH_ITEM_ID },
                    { CHARACTER_PHONEBOX_ITEM_ID },
                    { CHARACTER_POO_ITEM_ID },
                    { CHARACTER_CLOWN_ITEM_ID },
                    { CHARACTER_FRIEDEGG_ITEM_ID },
                    { CHARACTER_POPSTAR_ITEM_ID },
                    { CHARACTER_PRESIDENT_ITEM_ID },
                    { CHARACTER_NUN_ITEM_ID },
                    { CHARACTER_REALBOY_ITEM_ID },
                    { CHARACTER_ADVGIRL_ITEM_ID },
                    { CHARACTER_RILEY_ITEM_ID },
                    { CHARACTER_PUG_ITEM_ID },
                    { CHARACTER_NOTHING_ITEM_ID },
                    { CHARACTER_J_ITEM_ID },
                    { CHARACTER_V_ITEM_ID },
                    { CHARACTER_EGGS_ITEM_ID },
                    { CHARACTER_MAX_ITEM_ID },
                    { CHARACTER_ANT_ITEM_ID },
                    { CHARACTER_FREEDOM_ITEM_ID},
                    { CHARACTER_ORC_ITEM_ID},
                    { CHARACTER_WWOLF_ITEM_ID},
                    { CHARACTER_SAGE_ITEM_ID},
                    { CHARACTER_PIGSI_ITEM_ID},
                    { CHARACTER_SHA_ITEM_ID},
                    { CHARACTER_TRIP_ITEM_ID},
                    { CHARACTER_OLIOCTO_ITEM_ID},
                    { CHARACTER_AGENT_ITEM_ID},
                    { CHARACTER_ELPRES_ITEM_ID},
                    { CHARACTER_MIMI_ITEM_ID},
                    { CHARACTER_BEESUIT_ITEM_ID},
                    { CHARACTER_BUNNY_ITEM_ID},
                    { CHARACTER_FAIRY_ITEM_ID},
                    { CHARACTER_SUPERHERO_ITEM_ID},
                    { CHARACTER_SUMO_ITEM_ID},
                    { CHARACTER_LLAMA_ITEM_ID},
                    { CHARACTER_BACK_ITEM_ID},
                    { CHARACTER_GREENTOOTH_ITEM_ID},
                    { CHARACTER_WINDUP_ITEM_ID},
                    { CHARACTER_VICGENT_ITEM_ID},
                    { CHARACTER_PENGUIN_ITEM_ID},
                    { CHARACTER_DISCO_ITEM_ID},
                    { CHARACTER_BLOB_ITEM_ID},
                    { CHARACTER_CAR_ITEM_ID},
                    { CHARACTER_THEFISH_ITEM_ID},
                    { CHARACTER_SCARE_ITEM_ID},
                    { CHARACTER_SHEEP_ITEM_ID},
                    { CHARACTER_SNOWMAN_ITEM_ID},
                    { CHARACTER_TTRAVELLER_ITEM_ID},
                    { CHARACTER_DEATH_ITEM_ID},
                    { CHARACTER_BOX_ITEM_ID},
                    { CHARACTER_LEPRA_ITEM_ID},
                    { CHARACTER_ALIEN_ITEM_ID},
                    { CHARACTER_PRINCE_ITEM_ID},
                    { CHARACTER_SPARTAN_ITEM_ID},
                    { CHARACTER_GHOSTHUNTER_ITEM_ID},
                    { CHARACTER_BEAR_ITEM_ID}
                });
                        
        /// <summary>
        /// Version number of this asset set. Soomla uses it to tell when its stored copy of the
        /// catalog is out of date. Any change to goods, IDs, prices or categories needs a new
        /// number here, for example 7 becoming 8.
        /// </summary>
        public int GetVersion()
        {
            // A constant, so every instance reports the same version. Edits to the catalog above
            // are not noticed through this number unless it is changed by hand.
            return 7;
        }

        /// <summary>
        /// The catalog defines no virtual currencies. Goods can be paid for only through the
        /// market.
        /// </summary>
        public Soomla.Store.VirtualCurrency[] GetCurrencies()
        {
            // Returns a new empty array, not null, so any code that loops over the currencies sees
            // zero entries.
            return new Soomla.Store.VirtualCurrency[] { };
        }

        /// <summary>
        /// Returns every good in the catalog. A new array is built on each call and filled with the
        /// shared static instances: 100 goods, all LifetimeVG at 1.99, in the same order as the
        /// category list. Each LifetimeVG fits in the VirtualGood array because it derives from
        /// VirtualGood in Soomla.
        /// </summary>
        public Soomla.Store.VirtualGood[] GetGoods()
        {
            // A good declared above but left out of this array is unknown to Soomla even if its ID
            // is in the category list, and the same holds the other way round. Both lists must be
            // edited together. The blank lines only group entries for reading.
            return new Soomla.Store.VirtualGood[] 
            {
              CHARACTER_CLARA_GOOD,
              CHARACTER_WIZARD_GOOD,
              CHARACTER_FOOL_GOOD,
              CHARACTER_GHOST_GOOD,
              CHARACTER_NINJA_GOOD,
              CHARACTER_LUNA_GOOD,
            
              CHARACTER_DASH_GOOD,
              CHARACTER_PIRATE_GOOD,
              CHARACTER_BABY_GOOD,
              CHARACTER_SPARKLES_GOOD,

              CHARACTER_KITTEN_GOOD,
              CHARACTER_CRAB_GOOD,
              CHARACTER_PANDA_GOOD,
              CHARACTER_CHEERLEADER_GOOD,

              CHARACTER_MUMMY_GOOD,
              CHARACTER_PRINCESS_GOOD,
              CHARACTER_MONKEY_GOOD,
              CHARACTER_RAPTOR_GOOD,

              CHARACTER_ROBOT_GOOD,
              CHARACTER_VIKING_GOOD,
              CHARACTER_PIG_GOOD,
              CHARACTER_GORILLA_GOOD,

              CHARACTER_DUCKLING_GOOD,
              CHARACTER_FROG_GOOD,
              CHARACTER_WRESTLER_GOOD,
              CHARACTER_CURSOR_GOOD,
              
              CHARACTER_ELF_GOOD,
              CHARACTER_FOOTBALLER_GOOD,
              CHARACTER_BRIDE_GOOD,
              CHARACTER_ROBINHOOD_GOOD,
              
              CHARACTER_BARRY_GOOD,
              CHARACTER_PUNK_GOOD,
              CHARACTER_YETI_GOOD,
              CHARACTER_SOCCER_GOOD,
              
              CHARACTER_ANIMEGIRL_GOOD,
              CHARACTER_ROBOTMAN_GOOD,
              CHARACTER_ARMYMAN_GOOD,
              CHARACTER_FOX_GOOD,
              
              CHARACTER_HALFLING_GOOD,
              CHARACTER_BOXER_GOOD,
              CHARACTER_CHICKEN_GOOD,
              CHARACTER_ASTRONAUT_GOOD,
              
              CHARACTER_WORM_GOOD,
              CHARACTER_TOILET_GOOD,
              CHARACTER_OSTRICH_GOOD,
              CHARACTER_PHONEBOX_GOOD,
              
              CHARACTER_POO_GOOD,
              CHARACTER_CLOWN_GOOD,
              CHARACTER_FRIEDEGG_GOOD,
              CHARACTER_POPSTAR_GOOD,
              
              CHARACTER_PRESIDENT_GOOD,
              CHARACTER_NUN_GOOD,
              CHARACTER_REALBOY_GOOD,
              CHARACTER_ADVGIRL_GOOD,
              
              CHARACTER_RILEY_GOOD,
              CHARACTER_PUG_GOOD,
              CHARACTER_NOTHING_GOOD,
              CHARACTER_J_GOOD,
              
              CHARACTER_V_GOOD,
              CHARACTER_EGGS_GOOD,
              CHARACTER_MAX_GOOD,

              CHARACTER_ANT_GOOD,
              CHARACTER_FREEDOM_GOOD,
              CHARACTER_ORC_GOOD, 
              CHARACTER_WWOLF_GOOD,
              
              CHARACTER_SAGE_GOOD,
              CHARACTER_PIGSI_GOOD,
              CHARACTER_SHA_GOOD,
              CHARACTER_TRIP_GOOD,
              
              CHARACTER_OLIOCTO_GOOD,
              CHARACTER_AGENT_GOOD,
              CHARACTER_ELPRES_GOOD,
              CHARACTER_MIMI_GOOD,
              
              CHARACTER_BEESUIT_GOOD,
              CHARACTER_BUNNY_GOOD,
              CHARACTER_FAIRY_GOOD,
              CHARACTER_SUPERHERO_GOOD,
              
              CHARACTER_SUMO_GOOD,
              CHARACTER_LLAMA_GOOD,
              CHARACTER_BACK_GOOD,
              CHARACTER_GREENTOOTH_GOOD,
              
              CHARACTER_WINDUP_GOOD,
              CHARACTER_VICGENT_GOOD,
              CHARACTER_PENGUIN_GOOD,
              CHARACTER_DISCO_GOOD,
              
              CHARACTER_BLOB_GOOD,
              CHARACTER_CAR_GOOD,
              CHARACTER_THEFISH_GOOD,
              CHARACTER_SCARE_GOOD,
              
              CHARACTER_SHEEP_GOOD,
              CHARACTER_SNOWMAN_GOOD,
              CHARACTER_TTRAVELLER_GOOD,
              CHARACTER_DEATH_GOOD,
              
              CHARACTER_BOX_GOOD,
              CHARACTER_LEPRA_GOOD,
              CHARACTER_ALIEN_GOOD,
              CHARACTER_PRINCE_GOOD,
              
              CHARACTER_SPARTAN_GOOD,
              CHARACTER_GHOSTHUNTER_GOOD,
              CHARACTER_BEAR_GOOD
            };
        }
        /// <summary>
        /// No currency packs. Nothing in the catalog sells virtual currency, which matches
        /// GetCurrencies returning none.
        /// </summary>
        public Soomla.Store.VirtualCurrencyPack[] GetCurrencyPacks()
        {
            // An empty array, not null, as with the currencies, so callers get zero packs rather
            // than a missing value.
            return new Soomla.Store.VirtualCurrencyPack[] { };
        }

        /// <summary>
        /// Supplies the single Characters category. Its list holds the item IDs of all 100 goods,
        /// in the same order as GetGoods.
        /// </summary>
        public Soomla.Store.VirtualCategory[] GetCategories()
        {
            // A new one-element array on each call, holding the shared static category object.
            // Soomla links goods to categories through the category's item IDs, so an ID listed
            // there but missing from GetGoods, or a good left out of the list, puts the two out of
            // step.
            return new Soomla.Store.VirtualCategory[] 
            { 
              CHARACTERS_CATEGORY
            };
        }        

    }
}
