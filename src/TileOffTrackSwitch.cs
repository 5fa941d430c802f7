/*
 * Tile that shows one of two child groups depending on whether the wave is on track. It updates
 * every frame after the base tile processing.
 */
using UnityEngine;

public class TileOffTrackSwitch : Tile
{
    public Transform GroupOnTrack;
    public Transform GroupOffTrack;

    public override void elementProcess()
    {
        base.elementProcess();

        // With no wave the groups keep whatever state they last had.
        if (SGame.world.el.Wave)
        {
            if (GroupOnTrack)
            {
                GroupOnTrack.gameObject.SetActive(SGame.world.el.Wave.onTrack());
            }

            if (GroupOffTrack)
            {
                GroupOffTrack.gameObject.SetActive(!SGame.world.el.Wave.onTrack());
            }
        }
    }
}
