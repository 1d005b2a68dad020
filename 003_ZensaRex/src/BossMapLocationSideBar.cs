/*
 * Boss side bar that takes all its behaviour from the story side bar.
 */
using UnityEngine;

public class BossMapLocationSideBar : StoryMapLocationSideBar
{
    
}
