/*
 * Holds a private priority queue of ui_popup_request items.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopUpManager
{
    private PriorityQueue<ui_popup_request> popUpsPQ = new PriorityQueue<ui_popup_request>();
}
