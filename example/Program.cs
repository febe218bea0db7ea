/*
 * Builds a small scene on the engine stub and drives it frame by frame from scripted input. The
 * constructor resets the engine's static object list, input and quit flag, then creates the
 * ground, the painted board, the player with its head camera, an inactive painting camera for
 * DrawFunction and a view Dropdown, wiring their fields by hand. Frame runs Start once per
 * behaviour and Update every frame, then clears one-frame input, and Main sets input between
 * frames and prints what changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The host's part: makes the scene's objects, wires their fields as the editor would and runs frames.
public class Scene
{
    public GameObject board, player, head, paintCamera;
    public PaintedObject painted;
    public DrawFunction draw;
    public Dropdown view;
    HashSet<MonoBehaviour> started = new();

    public Scene()
    {
        GameObject.all.Clear();
        Input.mouseButton = Input.mouseButtonUp = Application.hasQuit = false;
        Input.keysDown.Clear();
        Input.axes.Clear();
        // Centred at y -0.5 with height 1, so the top face is at y 0; the controller's mask 1 << 8
        // = 256 admits only this layer.
        GameObject ground = Make(null, new(0, -0.5f, 0));
        ground.AddComponent<Collider>().size = new(100, 1, 100);
        ground.layer = 8;
        board = Make(null, new(0, 5, 20));
        board.AddComponent<Collider>().size = new(10, 10, 1);
        board.AddComponent<MeshRenderer>().materials = [new(), new()];
        painted = board.AddComponent<PaintedObject>();
        player = Make(null, new(0, 1, 0));
        FPController controller = player.AddComponent<FPController>();
        controller.mask = 1 << ground.layer;
        // Lands at world y 0, level with the ground's top face, while the head below sits at y
        // 1.8.
        controller.checksphere = Make(player, new(0, -1, 0)).transform;
        head = Make(player, new(0, 0.8f, 0));
        head.AddComponent<Camera>();
        controller.cam = head.transform;
        // Faces +z from (0,5,10), so a ray from the screen centre (400,300) starts here, first
        // meets the board's near face at z 19.5 and gives texture coordinate (0.5,0.5).
        paintCamera = Make(null, new(0, 5, 10));
        paintCamera.SetActive(false);
        GameObject ui = new() { layer = 5 };
        draw = new GameObject().AddComponent<DrawFunction>();
        draw.cam = paintCamera.AddComponent<Camera>();
        // -1 sets every bit, so the stub's Physics mask test passes colliders on every layer.
        draw.RaycastMask = -1;
        draw.slider = ui.AddComponent<Slider>();
        draw.slider.value = 8;
        draw.dd = ui.AddComponent<TMPro.TMP_Dropdown>();
        view = new GameObject().AddComponent<Dropdown>();
        viewOption option = view.gameObject.AddComponent<viewOption>();
        option.cam1 = head;
        option.cam2 = paintCamera;
    }

    static GameObject Make(GameObject parent, Vector3 localPosition)
    {
        GameObject made = new();
        made.transform.parent = parent?.transform;
        made.transform.localPosition = localPosition;
        return made;
    }

    // Start before a behaviour's first Update, Update on active objects, then one-frame input clears.
    public void Frame(int count = 1)
    {
        for (int i = 0; i < count && !Application.hasQuit; i++)
        {
            // The list is taken once per frame, so an object activated during a frame joins from
            // the next one.
            var behaviours = GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
            // HashSet.Add is true only the first time, so Start runs once per behaviour and before
            // any Update of that frame.
            behaviours.Where(started.Add).ToList().ForEach(b => Call(b, "Start"));
            behaviours.ForEach(b => Call(b, "Update"));
            // The held button stays set across frames; only the release edge and key presses last
            // one frame.
            Input.mouseButtonUp = false;
            Input.keysDown.Clear();
        }
    }

    /// <summary>
    /// Only non-public instance methods are found; a behaviour without one gives null and is
    /// skipped.
    /// </summary>
    static void Call(MonoBehaviour behaviour, string message) =>
        behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(behaviour, null);

    /// <summary>
    /// Scans a 1024 by 1024 grid, x = p % 1024 and y = p / 1024, counting pixels whose alpha is
    /// above zero.
    /// </summary>
    public int PaintedPixels() => Enumerable.Range(0, 1 << 20).Count(p => painted.paintex.GetPixel(p % 1024, p / 1024).a > 0);

    static void Main()
    {
        Scene scene = new();
        Transform body = scene.player.transform;
        scene.Frame();
        Input.mousePosition = new(400, 300, 0);
        Input.mouseButton = true;
        scene.Frame();
        Console.WriteLine($"paint: {scene.PaintedPixels()} pixels");
        scene.draw.dd.value = 1;
        scene.Frame();
        Console.WriteLine($"erase: {scene.PaintedPixels()} pixels");
        Input.mouseButton = false;
        Input.mouseButtonUp = true;
        Input.axes["Mouse ScrollWheel"] = 1;
        scene.Frame();
        Console.WriteLine($"zoom: size {scene.draw.cam.orthographicSize}, field of view {scene.draw.cam.fieldOfView}");
        Input.axes = new() { ["Vertical"] = 1 };
        scene.Frame(30);
        Console.WriteLine($"walk: z {body.position.z}");
        Input.axes.Clear();
        // Frame clears it after the first of these frames, so it is a single press.
        Input.keysDown.Add(KeyCode.Space);
        scene.Frame(20);
        Console.WriteLine($"jump: y {body.position.y}");
        Input.axes = new() { ["Mouse X"] = 27, ["Mouse Y"] = 9 };
        scene.Frame();
        Console.WriteLine($"look: body x {body.forward.x}, head y {scene.head.transform.forward.y}");
        // The setter fires onValueChanged at once, so no Frame is needed before printing.
        scene.view.value = 1;
        Console.WriteLine($"view: head camera {scene.head.activeSelf}, painting camera {scene.paintCamera.activeSelf}");
        Input.keysDown.Add(KeyCode.Escape);
        scene.Frame();
        Console.WriteLine($"quit: {Application.hasQuit}");
    }
}
