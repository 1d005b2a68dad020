/*
 * Exercises warrior presentation components by building them on inactive GameObjects, filling
 * their fields, activating them, stepping PlayerLoop.RunFrame and then asserting on the state each
 * frame leaves. One test checks blend shapes driven by animation-node transforms on both a skinned
 * renderer and a mesh filter. Another checks the HUD icon atlas renderer and a transform
 * Constraint. The last checks the dress-up screen's helmet cycling, its cheat toggle and its level
 * load, and it puts the shared PlayerStats helmet index back afterwards.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class WarriorTests
    {
        [Fact]
        public void BlendShapesMoveTheSkinnedMeshByTheWeightsTheirAnimationNodesSet()
        {
            _ = Scene.Server;
            Mesh face = new Mesh { vertices = new[] { Vector3.zero, Vector3.one }, normals = new[] { new Vector3(0, 1, 0), new Vector3(0, 1, 0) } };
            BlendShapeData data = ScriptableObject.CreateInstance<BlendShapeData>();
            data.baseMesh = face;
            data.blendShapes = new[] { new BlendShapeData.BlendShape { name = "Smile", vertices = new[] { new Vector3(0, 2, 0) }, normals = new[] { Vector3.right }, ids = new[] { 1 } } };

            GameObject head = new GameObject("Head");
            // Keeping the object inactive defers the components' Unity setup until activation, so
            // they start with their data and nodes already assigned.
            head.SetActive(false);
            head.AddComponent<SkinnedMeshRenderer>().sharedMesh = face;
            BlendShapes shapes = head.AddComponent<BlendShapes>();
            shapes.blendShapeData = data;
            shapes.BlendShapeAnimNodes = new GameObject("Nodes").transform;
            // The Smile shape is expected to read this node's name, and the node's local y of
            // 0.005 is what moves vertex 1 in the asserts below.
            GameObject node = new GameObject("animNode_SMILE");
            node.transform.parent = shapes.BlendShapeAnimNodes;
            node.transform.localPosition = new Vector3(0, 0.005f, 0);
            head.SetActive(true);
            PlayerLoop.RunFrame();

            Mesh blended = head.GetComponent<SkinnedMeshRenderer>().sharedMesh;
            // The renderer must end up with a new mesh in which vertex 1, the only id in the
            // shape, goes from (1,1,1) to (1,2,1) while vertex 0 stays at zero, and the shared
            // source mesh must keep its original vertex.
            Assert.NotSame(face, blended);
            Assert.Equal(new Vector3(1, 2, 1), blended.vertices[1]);
            Assert.Equal(Vector3.zero, blended.vertices[0]);
            Assert.Equal(Vector3.one, face.vertices[1]);

            // a negative weight leaves the shape out
            node.transform.localPosition = new Vector3(0, -0.005f, 0);
            // The variable blended is the reference taken before this frame, so this checks that
            // the component rewrites that same mesh in place.
            PlayerLoop.RunFrame();
            Assert.Equal(Vector3.one, blended.vertices[1]);

            // a plain mesh filter blends its own copy
            GameObject plain = new GameObject("Plain Head");
            plain.SetActive(false);
            plain.AddComponent<MeshFilter>().sharedMesh = face;
            plain.AddComponent<BlendShapes>().blendShapeData = data;
            // Both components read the same node root, so moving the one node drives both meshes.
            plain.GetComponent<BlendShapes>().BlendShapeAnimNodes = shapes.BlendShapeAnimNodes;
            node.transform.localPosition = new Vector3(0, 0.005f, 0);
            plain.SetActive(true);
            PlayerLoop.RunFrame();
            Assert.Equal(new Vector3(1, 2, 1), plain.GetComponent<MeshFilter>().mesh.vertices[1]);
            Assert.Equal(Vector3.one, face.vertices[1]);
            Object.Destroy(plain);
            Object.Destroy(head);
            // The node root was never parented under either head, so it has to be destroyed on its
            // own.
            Object.Destroy(shapes.BlendShapeAnimNodes.gameObject);
        }

        [Fact]
        public void TheIconRendererSetsTheOpponentsHudIconsAndStopsAfterFiveRendersAndAConstraintCopiesItsSource()
        {
            _ = Scene.Server;
            FightInfo.Default();
            WarriorVisuals visuals = ScriptableObject.CreateInstance<WarriorVisuals>();
            visuals._Outfits = new[] { new WarriorOutfit { HUDTexturePath = "SpecialIcon" } };
            FightInfo.OpponentWarriors.Add(new OpponentWarrior { _Visuals = visuals, _OpponentFightSettings = new OpponentFightSettings() });

            GameObject atlas = new GameObject("Icon Atlas");
            atlas.SetActive(false);
            DynamicIconAtlasRenderer icons = atlas.AddComponent<DynamicIconAtlasRenderer>();
            // With empty warrior and special slot arrays, the enemy slot is the only icon the
            // renderer can fill.
            icons._Warrior = icons._Specials = new UITexture[0];
            icons._Enemy = new[] { new GameObject("Enemy Icon").AddComponent<UITexture>() };
            icons._Panel = new GameObject("Icons Panel").AddComponent<UIPanel>();
            icons._Camera = atlas.AddComponent<Camera>();
            icons._Camera.targetTexture = new RenderTexture();
            atlas.SetActive(true);
            PlayerLoop.RunFrame();
            // The enemy icon must show the texture loaded from the HUDTexturePath of the
            // opponent's first outfit.
            Assert.Equal(Resources.Load<Texture2D>("SpecialIcon"), icons._Enemy[0].mainTexture);
            // Together with the frame above, this makes five frames in all, after which the camera
            // must be switched off and the panel deactivated.
            for (int frame = 1; frame < 5; frame++)
                PlayerLoop.RunFrame();
            Assert.False(icons._Camera.enabled);
            Assert.False(icons._Panel.gameObject.activeSelf);

            // The atlas is already active, so the constraint starts running on the next frame.
            Constraint constraint = atlas.AddComponent<Constraint>();
            constraint.sources = new[] { new GameObject("Hand").transform };
            constraint.targets = new[] { new GameObject("Sword").transform };
            constraint.sources[0].position = new Vector3(1, 2, 3);
            // (0,1,0,0) is a half turn about y, and the target must copy both the world position
            // and the rotation of its source.
            constraint.sources[0].rotation = new Quaternion(0, 1, 0, 0);
            PlayerLoop.RunFrame();
            Assert.Equal(new Vector3(1, 2, 3), constraint.targets[0].position);
            Assert.Equal(new Quaternion(0, 1, 0, 0), constraint.targets[0].rotation);
            Object.Destroy(atlas);
        }

        [Fact]
        public void DressUpCyclesEachPieceThroughTheOwnedWarriorsUnlessAllOutfitsAreUnlocked()
        {
            _ = Scene.Server;
            GameObject screen = new GameObject("Dress Up");
            screen.SetActive(false);
            DressUpController dressUp = screen.AddComponent<DressUpController>();
            dressUp._HelmetLabel = new GameObject("Helmet").AddComponent<UILabel>();
            dressUp._BodyLabel = new GameObject("Body").AddComponent<UILabel>();
            dressUp._ShieldLabel = new GameObject("Shield").AddComponent<UILabel>();
            dressUp._SwordLabel = new GameObject("Sword").AddComponent<UILabel>();
            dressUp._CheatLabel = new GameObject("Cheat").AddComponent<UILabel>();
            screen.SetActive(true);
            // Starts from helmet index 0, which the first frame is expected to show as Default
            // Warrior.
            PlayerStats.Instance.DressUpHelmet = 0;
            PlayerLoop.RunFrame();
            Assert.Equal("Default Warrior", dressUp._HelmetLabel.text);

            // the armoured warrior is not owned, so the next helmet comes round to the same one
            dressUp.TriggerGenericEvent((int)DressUpController.eDressUpEvents.HELMET_NEXT);
            Assert.Equal(0, PlayerStats.Instance.DressUpHelmet);
            // With the cheat on, the unowned outfit joins the cycle, and previous from index 0
            // lands on the armoured warrior at index 1.
            dressUp.TriggerGenericEvent((int)DressUpController.eDressUpEvents.TOGGLE_CHEAT);
            dressUp.TriggerGenericEvent((int)DressUpController.eDressUpEvents.HELMET_PREVIOUS);
            Assert.Equal(("Armoured Warrior", 1), (dressUp._HelmetLabel.text, PlayerStats.Instance.DressUpHelmet));
            // The load event must switch to the FrontEnd level.
            dressUp.TriggerGenericEvent((int)DressUpController.eDressUpEvents.LOAD_FRONTEND);
            Assert.Equal("FrontEnd", Application.loadedLevelName);
            // PlayerStats.Instance outlives this test, so the helmet index is put back to 0.
            PlayerStats.Instance.DressUpHelmet = 0;
            Object.Destroy(screen);
        }
    }
}
