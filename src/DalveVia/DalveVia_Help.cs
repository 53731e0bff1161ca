/*
 * Shows setup help for the avatar package as a fixed-size editor window with collapsible sections
 * inside a vertical scroll view, followed by a row of buttons that open external pages. Each
 * section is a bold heading plus a foldout whose open state lives in a static flag, so expanded
 * sections stay expanded after the window is closed and reopened. OnEnable builds the two
 * rich-text label styles that OnGUI depends on. OnGUI then redraws everything each pass, changing
 * the shared header style's font size before each region.
 */
using UnityEditor;
using UnityEngine;

namespace DalveVia
{
    [InitializeOnLoad]
    public class DalveVia_Help : EditorWindow
    {
        /// <summary>
        /// One style object is reused for every heading. Its fontSize is overwritten during OnGUI:
        /// 20 for the title, 15 for section headings and 12 for the footer line.
        /// </summary>
        static GUIStyle headerStyle;
        static GUIStyle scrollTextStyle;
        /// <summary>
        /// Static, so the scroll offset is kept across reopenings of the window within the same
        /// editor session.
        /// </summary>
        static Vector2 changeHelpScroll;

        /// <summary>
        /// These flags default to false, so every section starts collapsed the first time the
        /// window opens.
        /// </summary>
        protected static bool showCompatible;
        protected static bool showAssets;
        protected static bool showTextures;
        protected static bool showFBX;
        protected static bool showBeer;
        /// <summary>
        /// This flag is only read while the compatibility section is expanded. Its value is kept
        /// when that parent section collapses, so the solution reappears open if it was open
        /// before.
        /// </summary>
        protected static bool showSolution;

        /// <summary>
        /// The false argument marks this as a normal menu action rather than a validation function.
        /// The value 500 sets the item's sort priority within the BeerBear menu.
        /// </summary>
        [MenuItem("BeerBear/Help", false, 500)]
        public static void OpenHelp()
        {
            // Passing true opens the window as a utility window. If a window of this type already
            // exists, that one is reused instead of a second being created.
            GetWindow<DalveVia_Help>(true);
        }

        public static void Open()
        {
            OpenHelp();
        }

        public void OnEnable()
        {
            titleContent = new GUIContent("BeerBear Help");
            // Setting minSize equal to maxSize locks the window at 430 by 500, so the text layout
            // below can assume a fixed width.
            maxSize = new Vector2(430, 500);
            minSize = maxSize;

            // Rich text must be enabled, otherwise the <b> and <color> tags in the labels would
            // print as literal text. OnGUI dereferences these styles, so it needs OnEnable to have
            // run first.
            headerStyle = new GUIStyle() { normal = { textColor = Color.white }, fontSize = 18, richText = true };
            scrollTextStyle = new GUIStyle() { normal = { textColor = Color.white }, richText = true };
        }

        private void OnGUI()
        {
            GUILayout.Space(10);
            // The font size has to be reset here because the previous pass ended by setting it to
            // 12 for the footer.
            headerStyle.fontSize = 20;
            GUILayout.Label(" <color=#b8c4ec><b>Getting started</b></color>", headerStyle);
            GUILayout.Space(10);
            // Passing false twice shows scrollbars only when needed. GUIStyle.none suppresses the
            // horizontal scrollbar, and the 425 width keeps the view inside the 430-wide window.
            changeHelpScroll = GUILayout.BeginScrollView(changeHelpScroll, false, false, GUIStyle.none, GUI.skin.verticalScrollbar, GUILayout.Width(425));
            headerStyle.fontSize = 15;

            GUILayout.Label("   <b>Can't find your assets?</b>", headerStyle);
            // Foldout returns the toggled state on each pass. Writing it back to the static flag
            // is what keeps a section open on the next repaint.
            showAssets = EditorGUILayout.Foldout(showAssets, "Read More");
            if (showAssets)
            {
                GUILayout.Label(@"
- Make sure your license is activated. Head to 
 BeerBear > Splash Screen in your tool bar.

- You can find the preconfigured scene directly in the 'Assets'
 folder. 

- If you'd like to drag the avatar in your own scene, the prefabs
 are located in Assets/!!!BeerBear/Prefabs.
 
- Variants with Face Tracking or grabbable beer can be found in the
 prefabs folder. 
", scrollTextStyle);
            }

            GUILayout.Label("   <b>Incompatible Configurations</b>", headerStyle);
            showCompatible = EditorGUILayout.Foldout(showCompatible, "Read More");
            if (showCompatible)
            {
                GUILayout.Label(@"
  Due to limitations with the amount of synced avatar parameters,
  these configurations will not work together out of the box:
  
- Base + <b>Face Tracking</b> + Beer + NSFW
- Base + <b>Face Tracking</b> + NSFW + Custom addons/DLC
  
  [Base = 102bits]
  [Face Tracking = 130bits]
  [Teddy Beer = 21bits]
  [NSFW = 24bits]
  
 If you would like these configurations to work, it will involve
 a bit of tinkering:", scrollTextStyle);

                // The solution steps are nested inside the compatibility section, so they get a
                // second foldout of their own.
                showSolution = EditorGUILayout.Foldout(showSolution, "Show Solution");

                GUILayout.Space(5);
                if (showSolution)
                {
                    GUILayout.Label(@"
 <color=#c2c2c2>- Duplicate BeerBear parameter list in 
 'Assets/!!!BeerBear/Menus' and open it.
 
 - Remove all the FaceShape and BodyShape parameters you are willing
 to sacrifice from your copy (we will manually set these).
 <b>[You may want to note down which ones you have removed]</b>
 
 - Duplicate the BeerBear FX animation controller in
 'Assets/!!!BeerBear/Animations' and open it.
 
 - In the 'Master BlenderTree' layer, open the Blendtree and
 delete the trees for the parameters we removed. This is so the
 animations don't override the blendshapes we set.
 [They are categorized exactly like the parameters]
 
 - Set the blendshapes of the parameters we removed to your
 desired value. Some parameters control multiple shapes, here
 they are:
 
 [FurToggles/hair] - (Hair bone scale) + Hair Off + Hair Shape 01
 
 [BodyShape/chub] - Chubby 01/02 + Slim + Abs + Abs(material slider)
 
 [FaceShape/species] - Snoot Tall + Snoot Small + Mouth Wide +
 Nose Short + Nose Wide + Snoot Narrow + Ears Round 
 
 <b>When changing these shapes, make sure to check all meshes for
 the same blendshapes.</b>
 
 - Duplicate the submenus with the parameters you changed.
 - Remove the radials/toggles with the parameters you removed.
 - Reassign the new submenus to the BeerBear menu.
 
 - Assign the new paramater list and FX controller to the
 VRC Avatar Descriptor.
 </color>
 Apologies for this dreadfully lengthful process. Hopefully in 
 the near future, we will create a script to automate
 this entire process.

", scrollTextStyle);
                }
            }

            GUILayout.Label("   <b>Changing and Exporting textures</b>", headerStyle);
            showTextures = EditorGUILayout.Foldout(showTextures, "Read More");
            if (showTextures)
            {
                GUILayout.Label(@"
  To make updating a smooth experience. <b>Save your custom textures
  and assets in your own folder directly in 'Assets/,'</b> updating 
  may require deleting the 'Assets/!!!BeerBear' folder and all 
  of its contents.

- This avatar comes packaged with my custom shader that 
 enables muscle striations, vascularity, and more. To keep
 these features, make sure to use the DalveVia/BearFlexing shader.

 The muscle shader only applies to the body. Every other
 material uses a modified standard shader with no backface
 culling.

  <b>The base clothes use 2 materials but the same texture.</b>
  One ('.lens') is for the transparency of the glasses.
  Make sure to slot the same texture on both materials.

 When exporting from Substance, use the 'DalveVia' output
 template or 'Unity URP (Metallic Standard)' if it is
 unavailable. Make sure the padding is set to
 'Dilation + tranparent' with 32 pixels of padding.

 Here are my recommendations for texture settings:

- Don't use crunch compression, it causes additional lag when 
 loading avatars and doesn't reduce your gpu texture memory.
- Save the 4K option only for your Base Color and Normal Map.
- Roughness maps can be set to 1k with little visual impact.

  <b>Converting SFW texture to NSFW</b>
  (and vice versa)
  
- In Substance Painter, group (Ctrl+G) everything under 'Details'
  and turn it into a smart material (right click the group).
  
- In the file you're transferring to, delete everything under
  'Details' (unless you're transferring to NSFW, then keep the
  Cock/Anus folders).
  
- From your asset library, drag in the smart material you created.
", scrollTextStyle);
            }

            GUILayout.Label("   <b>FBX Edits</b>", headerStyle);
            showFBX = EditorGUILayout.Foldout(showFBX, "Read More");
            if (showFBX)
            {
                GUILayout.Label(@"
 When exporting edits from Blender, Make sure to export your
 FBX with these settings:

- Apply Scalings: FBX All
- Forward: -Y Forward
- Up: Z Up
- Add Leaf Bones: Disabled/unchecked

 When importing an edited FBX in Unity, you can set it to copy
 the rig and muscle settings of the original FBX:
 
- Set the 'Animation Type' to 'Humanoid' and 'Avatar 
 Definition' to 'Copy From Other Avatar.'
- Select the BeerBear_VRC to copy the settings.
", scrollTextStyle);
            }

            GUILayout.Label("   <b>Teddy Beer (beer cans)</b>", headerStyle);
            showBeer = EditorGUILayout.Foldout(showBeer, "Read More");
            if (showBeer)
            {
                GUILayout.Label(@"
  <b>Adding it to your avatar:</b>
  
  There are preconfigured prefabs in the 'BeerBear/Prefabs' folder
  that are labeled '...(with beer)'
  
  <b>Using the accessory in-game:</b>

- Toggle the accessory (Outfit menu).
- Make sure VRC gestures are enabled (Radial Menu/Options).
- Right hand fist gesture to grab a can; 
 change the gesture to let go.
- Left hand fist gesture to grab sixpack;
 change the gesture to let go. If you toggle
 the accessory, you'll have to make a fist
 before you can drop it.

 The current limitations mean other players can't pick up
 the beers, but they will be able to interact with the
 physbones. I will be implementing remote interaction in
 a future update.
 
 Late joiners and anyone who reloads you avatar will not
 be able to see the cans until you pick them up and drop
 them again or retoggle the accessory.
", scrollTextStyle);
            }

            // This must match the BeginScrollView call above, so every section has to sit between
            // the two calls.
            GUILayout.EndScrollView();
            GUILayout.Space(10);
            // Shrinking the shared style to 12 here affects only the footer line; the next pass
            // sets it back to 20.
            headerStyle.fontSize = 12;

            GUILayout.Label("  <color=#b8c4ec>Join the Discord servers below for further assistance.</color>", headerStyle);
            GUILayout.Space(5);
            GUILayout.BeginHorizontal();
            // GUI.backgroundColor is global GUI state and tints every control drawn after this
            // point. It is not restored before OnGUI ends.
            GUI.backgroundColor = Color.gray;
            if (GUILayout.Button("Discord SFW"))
            {
                // Application.OpenURL hands the address to the system's default handler, normally
                // the browser.
                Application.OpenURL("https://discord.gg/example-sfw");
            }
            if (GUILayout.Button("Discord NSFW"))
            {
                Application.OpenURL("https://discord.gg/example-nsfw");
            }
            GUILayout.EndHorizontal();
        }
    }
}
