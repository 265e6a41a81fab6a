/*
 * Drives the player's scripts frame by frame and checks the results: picking up and throwing
 * items, being caught in a wardrobe or under a bed and respawned, bear traps, and walking and
 * looking. Each test first calls Player() from Scene, which lays out the floor, the player, the
 * camera with its placeHolder and four slot buttons. Input goes in through Input.SetAxis, Press
 * and Hold, and time moves through Engine.Step and Engine.Run, so the order of setup, stepping and
 * asserting matters. Scene clears the engine before each test and, on Dispose, fails it if any log
 * line starts with "Exception".
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

namespace Tests
{
    /// <summary>Tests that run through the player's classes: inventory, restart, traps, beds, walking.</summary>
    public class PlayerTests : Scene
    {
        /// <summary>
        /// The cup is 2 ahead and the book 3 ahead, both at camera height 1.6 on the +z line the
        /// player faces, so the first Interact is expected to take the cup.
        /// </summary>
        [Fact]
        public void PickUp()
        {
            Player();
            Obj cup = Item("Cup", 2), book = Item("Book", 3, "woodico");
            Engine.Step();
            Press("Interact");
            Transform holder = GameObject.Find("placeHolder").transform;
            // A picked item is expected to be parented to the camera, sit on placeHolder (local
            // 0.5, -0.4, 0.8 from the camera) and put its icon on the first slot button.
            Assert.Same(cam, cup.transform.parent);
            Near(holder.position, cup.transform.position);
            Assert.Same(cup.gameObject, player.item1);
            Assert.Equal("cupico", player.Item1Btn.GetComponent<Image>().sprite.name);

            // One frame of turning shows the held cup follows the placeholder. The turn is then
            // undone and the axis zeroed so later steps don't keep rotating.
            Input.SetAxis("Mouse X", 45);
            Engine.Step();
            Near(holder.position, cup.transform.position);
            Input.SetAxis("Mouse X", -45);
            Engine.Step();
            Input.SetAxis("Mouse X", 0);

            // The second Interact reaches the book, fills slot 2 and is expected to deactivate the
            // cup, so only the newest item is shown.
            Press("Interact");
            Assert.Same(book.gameObject, player.item2);
            Assert.False(cup.gameObject.activeSelf);

            // Filling slots 3 and 4 by hand makes four items, and the lamp at z 3.3 is then
            // expected to stay where it is, unparented.
            player.item3 = new GameObject("Key");
            player.item4 = new GameObject("Axe");
            Obj lamp = Item("Lamp", 3.3f);
            Engine.Step();
            Press("Interact");
            Assert.Null(lamp.transform.parent);
        }

        [Fact]
        public void Throw()
        {
            // Both items are taken with two presses, leaving the book in slot 2 as the held item.
            Player();
            Obj cup = Item("Cup", 2), book = Item("Book", 3, "woodico");
            Engine.Step();
            Press("Interact");
            Press("Interact");

            // One second of Throw is expected to save a force of 510 and give a z velocity of 510
            // × 0.02 = 10.2, and to empty slot 2 so that one item is left.
            Hold("Throw", 1f);
            Assert.Equal(510f, book.throwForceSAVED, 1);
            Assert.True(book.throwded);
            Assert.Null(book.transform.parent);
            Assert.Equal(510f * 0.02f, book.GetComponent<Rigidbody>().velocity.z, 1);
            Assert.Null(player.item2);
            Assert.Equal("empty", player.Item2Btn.GetComponent<Image>().sprite.name);
            Assert.Equal(1, player.InventoryCount);
            // The remaining cup is expected to stay hidden for 0.26 s after the throw and to be
            // shown again by 0.32 s.
            Engine.Run(0.26f);
            Assert.False(cup.gameObject.activeSelf);
            Engine.Run(0.06f);
            Assert.True(cup.gameObject.activeSelf);

            // Four seconds of holding gives 1400 to 1410, against 510 for one second, and empties
            // the inventory.
            Hold("Throw", 4f);
            Assert.InRange(cup.throwForceSAVED, 1400f, 1410f);
            Assert.Equal(0, player.InventoryCount);
        }

        [Fact]
        public void RestartAfterACatch()
        {
            Audio();
            Player();
            // The 2 × 3 × 2 trigger around the origin encloses the player from the start, and the
            // neighbour waits 3.5 ahead. The trap, bed and prompt are set to states that a catch
            // is expected to reset.
            Cupboard wardrobe = Make<Cupboard>("Wardrobe", V(0, 1.5f, 0), typeof(Collider), typeof(Animator));
            wardrobe.GetComponent<Collider>().isTrigger = true;
            wardrobe.transform.localScale = V(2, 3, 2);
            wardrobe.neighborWaitPoint = Make("WaitPoint", V(0, 1, 2)).transform;
            GameObject prompt = Make("Prompt", V(0, -60, 0), typeof(Image));
            prompt.tag = "pressImage";
            Trap trap = Make<Trap>("Trap", V(50, 1, 50), typeof(Animator));
            Bed bed = Make<Bed>("Bed", V(-50, 1, 50));
            Neighbor neighbour = Neighbour(0, 3.5f, Make("Respawn", V(20, 1, 20)));
            Engine.Step();
            bed.hide = true;
            prompt.GetComponent<Image>().enabled = true;

            // Within 2 s the player is expected to be inside and the neighbour to flag a cupboard
            // catch. After 3.2 s more, the catch has played and every flag, the mode, the catch
            // camera, the controller, the trap and the prompt are back to their starting states,
            // with the player at the respawn point.
            Engine.Run(2f);
            Assert.True(player.playerInside);
            Assert.True(neighbour.CupboardCatch);
            Engine.Run(3.2f);

            Assert.True(neighbour.GetComponent<Animator>().GetBool("catch"));
            Near(V(20, 1, 20), player.transform.position);
            Assert.False(player.playerInside || player.playerBedHide || bed.hide);
            Assert.Equal(Neighbor.modes.IDLE, neighbour.neighborMOD);
            Assert.False(cam.GetComponent<CatchedCam>().camopen);
            Assert.True(player.GetComponent<FirstPersonController>().enabled);
            Assert.True(trap.GetComponent<Animator>().GetBool("open"));
            Assert.False(prompt.GetComponent<Image>().enabled);
            // The flag is set again after the reset and must survive five seconds, so nothing
            // clears it later.
            player.playerBedHide = true;
            Engine.Run(5f);
            Assert.True(player.playerBedHide);

            // With the bed as its own wait point and the player 5 behind the neighbour, a bed
            // catch is expected within 2 s. A GameRestart started by hand is then expected to
            // leave catch2 off.
            bed.neighborWaitPos = bed.transform;
            bed.hide = true;
            player.transform.position = neighbour.transform.position + V(0, 0, -5);
            Engine.Run(2f);
            Assert.True(neighbour.bedCathed);
            GameManager manager = Object.FindObjectOfType<GameManager>();
            manager.StartCoroutine(manager.GameRestart());
            Engine.Run(2f);
            Assert.False(neighbour.GetComponent<Animator>().GetBool("catch2"));
        }

        [Fact]
        public void BearTraps()
        {
            Audio();
            Player();
            GameObject prompt = Make("Prompt", V(0, -60, 0), typeof(Image));
            prompt.tag = "pressImage";
            // The prefab gets a trigger collider, and each of the three points is expected to get
            // one trap, compared after sorting by x. The trap at (0, 1, 3) lies on the walking
            // line.
            GameObject trapPrefab = Engine.Prefab(Make("Trap", V(0, 0, 0), typeof(Collider), typeof(Animator), typeof(Trap)));
            trapPrefab.GetComponent<Collider>().isTrigger = true;
            TrapManager manager = Make<TrapManager>("TrapManager", V(0, -50, 0));
            manager.trapObj = trapPrefab;
            var points = new[] { V(0, 1, 3), V(30, 1, 0), V(-30, 1, 0) };
            manager.trapPoint = points.Select(p => Make("TrapPoint", p).transform).ToList();
            Engine.Step();
            Trap[] traps = Object.FindObjectsOfType<Trap>();
            Assert.Equal(points.OrderBy(p => p.x), traps.Select(t => t.transform.position).OrderBy(p => p.x));

            // Walking forward for a second reaches z 3. Exactly one trap is expected to be stuck
            // and closed, with the prompt shown and the clip heard once.
            Input.SetAxis("Vertical", 1);
            Engine.Run(1f);
            Trap caught = traps.Single(t => t.stuck);
            Assert.False(caught.GetComponent<Animator>().GetBool("open"));
            Assert.True(prompt.GetComponent<Image>().enabled);
            Assert.Equal(1, Heard("bearTrapSound"));
            float z = player.transform.position.z;
            // Four Jump presses and 0.2 s leave z unchanged. The fifth press opens the trap, and
            // because Vertical is still 1 the player then walks more than 0.9 in 0.2 s.
            for (int i = 0; i < 4; i++) Press("Jump");
            Engine.Run(0.2f);
            Assert.Equal(z, player.transform.position.z);

            Press("Jump");
            Assert.True(caught.GetComponent<Animator>().GetBool("open"));
            Assert.False(prompt.GetComponent<Image>().enabled);
            Engine.Run(0.2f);
            Assert.True(player.transform.position.z > z + 0.9f);
        }

        [Fact]
        public void HideUnderABed()
        {
            Audio();
            Player();
            // The bed 2 ahead at camera height is what Interact reaches, so the press hides the
            // player. The neighbour starts 5 behind.
            Bed bed = Make<Bed>("Bed", V(0, 1.6f, 2), typeof(Collider));
            bed.neighborWaitPos = Make("BedWait", V(3, 1, 0)).transform;
            Neighbor neighbour = Neighbour(0, -5, Make("Respawn", V(20, 1, 20)));
            Press("Interact");
            Assert.True(bed.hide && player.playerBedHide);

            // At 3.5 s the neighbour is expected at the wait point with bedCathed set but catch2
            // still off. catch2 comes on 0.1 s later while the player is still away from x 20, and
            // one second after that the player is at the respawn and the hide flags are cleared.
            Engine.Run(3.5f);
            Assert.True(neighbour.bedCathed);
            Near(bed.neighborWaitPos.position, neighbour.transform.position);
            Assert.False(neighbour.GetComponent<Animator>().GetBool("catch2"));
            Engine.Run(0.1f);
            Assert.True(neighbour.GetComponent<Animator>().GetBool("catch2"));
            Assert.NotEqual(20f, player.transform.position.x);
            Engine.Run(1f);
            Near(V(20, 1, 20), player.transform.position);
            Assert.False(bed.hide || player.playerBedHide);
        }

        [Fact]
        public void BedHideBeyondElevenNeighbourGivesUp()
        {
            Audio();
            Player();
            Bed bed = Make<Bed>("Bed", V(0, 1.6f, 2), typeof(Collider));
            // The neighbour starts 12 behind the hidden player. Forcing FOLLOW is expected to fall
            // back to IDLE within one step, with no bed catch in the next 5 s.
            Neighbor neighbour = Neighbour(0, -12, Make("Respawn", V(20, 1, 20)));
            Press("Interact");
            neighbour.neighborMOD = Neighbor.modes.FOLLOW;
            Engine.Step();
            Assert.Equal(Neighbor.modes.IDLE, neighbour.neighborMOD);
            Engine.Run(5f);
            Assert.False(neighbour.bedCathed || neighbour.GetComponent<Animator>().GetBool("catch2"));
        }

        [Fact]
        public void ChaseGiveUpTimerAddsUpWhileThePlayerIsFar()
        {
            Audio();
            Player();
            // The player is far for 4 s, within 15 for 1 s, then far again for 3.1 s.
            // ChaseAndCatch shows a give-up only after 6.9 to 7.1 s far, so IDLE here needs the
            // two far spells, 4 + 3.1 = 7.1 s, to be added together.
            Neighbor neighbour = Neighbour(0, 9, Make("Respawn", V(20, 1, 20)));
            Engine.Step();
            player.transform.position = V(0, 1, -200);
            Engine.Run(4f);
            player.transform.position = neighbour.transform.position + V(0, 0, -15);
            Engine.Run(1f);
            player.transform.position = V(0, 1, -200);
            Engine.Run(3.1f);
            Assert.Equal(Neighbor.modes.IDLE, neighbour.neighborMOD);
        }

        [Fact]
        public void NoPickUpWhileABedHides()
        {
            Player();
            // The bed is 50 away, but with hide set, Interact must leave the cup unparented.
            Bed bed = Make<Bed>("Bed", V(50, 1, 0));
            Obj cup = Item("Cup", 2);
            Engine.Step();
            bed.hide = true;
            Press("Interact");
            Assert.Null(cup.transform.parent);
        }

        [Fact]
        public void WalkAndLook()
        {
            Player();
            // One second of Vertical 1 is expected to carry the player to about z 5, within 0.15.
            Input.SetAxis("Vertical", 1);
            Engine.Run(1f);
            Near(V(0, 1, 5), player.transform.position, 0.15f);

            // One frame of Mouse X 45 and Mouse Y -10 gives 90° of yaw and 20° of camera pitch:
            // twice the input on both axes, with Y's sign turned.
            Input.SetAxis("Mouse X", 45);
            Input.SetAxis("Mouse Y", -10);
            Engine.Step();
            Input.SetAxis("Mouse X", 0);
            Input.SetAxis("Mouse Y", 0);
            Assert.Equal(90f, player.transform.rotation.eulerAngles.y, 1);
            Assert.Equal(20f, cam.localRotation.eulerAngles.x, 1);
            // Now facing +x with Vertical still 1, 0.4 s moves x to between 1.8 and 2.2.
            Engine.Run(0.4f);
            Assert.InRange(player.transform.position.x, 1.8f, 2.2f);

            // With the controller disabled, neither walking nor Mouse X moves or turns the player.
            player.GetComponent<FirstPersonController>().enabled = false;
            Input.SetAxis("Mouse X", 45);
            Vector3 at = player.transform.position;
            Engine.Run(0.4f);
            Assert.Equal(at, player.transform.position);
            Assert.Equal(90f, player.transform.rotation.eulerAngles.y, 1);
        }
    }
}
