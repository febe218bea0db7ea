/*
 * Checks painting, erasing, zooming, walking, jumping, looking, view switching and quitting
 * through the Scene host. xUnit makes a new Tests instance for each test, so each gets a fresh
 * Scene and one frame in which every behaviour's Start has run before the test sets input.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Tests
{
    Scene scene = new();
    Transform body => scene.player.transform;

    public Tests()
    {
        scene.Frame();
    }

    /// <summary>
    /// x 400 is the screen centre, which hits the board at texture coordinate (0.5,0.5); x 100
    /// starts the ray at x -5, the board's left edge.
    /// </summary>
    void Press(float x)
    {
        Input.mousePosition = new(x, 300, 0);
        Input.mouseButton = true;
        scene.Frame();
    }

    [Fact]
    public void PaintsARoundDotWhileTheButtonIsHeld()
    {
        Press(400);
        Assert.Equal(Color.red, scene.painted.paintex.GetPixel(512, 512));
        Assert.Equal(193, scene.PaintedPixels());
        // With the button up and the mouse moved, the two further frames must add no pixels.
        Input.mouseButton = false;
        Input.mouseButtonUp = true;
        Input.mousePosition = new(300, 300, 0);
        scene.Frame(2);
        Assert.Equal(193, scene.PaintedPixels());
    }

    [Fact]
    public void ErasesWithOptionOneAndPaintsWithZero()
    {
        Press(400);
        scene.draw.dd.value = 1;
        scene.Frame();
        Assert.Equal(0, scene.PaintedPixels());
        scene.draw.dd.value = 0;
        scene.Frame();
        Assert.Equal(Color.red, scene.painted.paintex.GetPixel(512, 512));
    }

    [Fact]
    public void ResetsClearTheTexture()
    {
        Press(400);
        scene.draw.Reset();
        Assert.Equal(0, scene.PaintedPixels());
        scene.Frame();
        scene.painted.Reset();
        Assert.Equal(0, scene.PaintedPixels());
    }

    [Fact]
    public void NoPaintOffTheBoardOrOnLayer5()
    {
        Press(100);
        // The stub's raycast with mask -1 still reaches layer 5, so the zero count must come from
        // DrawFunction itself.
        scene.board.layer = 5;
        Press(400);
        Assert.Equal(0, scene.PaintedPixels());
    }

    [Fact]
    public void ScrollWheelZooms()
    {
        Input.axes["Mouse ScrollWheel"] = 1;
        scene.Frame();
        Assert.Equal(4.5f, scene.draw.cam.orthographicSize, 3);
        Assert.Equal(59.5f, scene.draw.cam.fieldOfView, 3);
    }

    [Fact]
    public void WalksAlongItsFacing()
    {
        Input.axes = new() { ["Vertical"] = 1, ["Horizontal"] = -1 };
        // Six frames of 1/60 s move one unit along each axis, from (0,1,0) to (-1,1,1).
        scene.Frame(6);
        Assert.Equal(new Vector3(-1, 1, 1), body.position);
    }

    [Fact]
    public void JumpsOnlyFromTheGroundAndLands()
    {
        Input.keysDown.Add(KeyCode.Space);
        scene.Frame(10);
        float y = body.position.y;
        Input.keysDown.Add(KeyCode.Space);
        scene.Frame();
        // √60 ≈ 7.746 less ten frames of 20/60 ≈ 3.333 leaves 4.412, a step of about 0.0735 over
        // 1/60 s.
        Assert.Equal(y + (Mathf.Sqrt(60) - 10 * 20 / 60f) / 60, body.position.y, 4);
        scene.Frame(60);
        y = body.position.y;
        scene.Frame();
        Assert.Equal(y, body.position.y);
        Assert.InRange(y, 1, 1.2f);
    }

    [Fact]
    public void MouseTurnsTheBodyAndTiltsTheHeadUpTo90Degrees()
    {
        Input.axes = new() { ["Mouse X"] = 27, ["Mouse Y"] = 9 };
        scene.Frame();
        // 0.5 is sin 30° for the head, and the walk below ending at x 1 shows the body turned 90°.
        Assert.Equal(0.5f, scene.head.transform.forward.y, 3);
        Input.axes = new() { ["Vertical"] = 1 };
        scene.Frame(6);
        Assert.Equal(1, body.position.x, 3);
        Input.axes = new() { ["Mouse Y"] = 100 };
        scene.Frame();
        // A forward y of 1 means the tilt stopped at 90° rather than passing it.
        Assert.Equal(1, scene.head.transform.forward.y, 3);
    }

    [Fact]
    public void ViewOptionsSwitchCamerasAndOthersChangeNothing()
    {
        scene.view.value = 1;
        Assert.True(scene.paintCamera.activeSelf && !scene.head.activeSelf);
        scene.view.value = 0;
        // 2 differs from 0, so the listener fires, yet both cameras must keep their state.
        scene.view.value = 2;
        Assert.True(scene.head.activeSelf && !scene.paintCamera.activeSelf);
    }

    [Fact]
    public void EscapeQuits()
    {
        Input.keysDown.Add(KeyCode.Escape);
        scene.Frame();
        Assert.True(Application.hasQuit);
    }
}
