// Stand-in for SliderMenu, a UI carousel: it holds the slides and the index of the slide in view,
// which the host sets as a swipe would.
using System.Collections.Generic;
using UnityEngine;

public class SliderMenu : MonoBehaviour
{
    public List<GameObject> Slides = new List<GameObject>();
    public Vector2 SlideSize;
    public int ActiveSlideIndex;
    public bool ScrollWithButtons;
}
