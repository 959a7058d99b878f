/*
 * Declares the named UnityEvent types that the game's components use to signal each other. Most
 * carry no data, while EndDragEvent passes the dragged Draggable, CreateCompleteEvent a list of
 * GameObjects and ScoreAddEvent an integer.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

namespace popsicklestickpuzzle
{
    public class CreateNewSetEvent : UnityEvent { }

    public class DropSuccessEvent : UnityEvent { }

    public class RotateCompleteEvent : UnityEvent { }

    public class RotateStartEvent : UnityEvent { }

    /// <summary>
    /// Generic UnityEvent types need a concrete subclass such as this one before Unity can
    /// serialize them in the Inspector.
    /// </summary>
    public class EndDragEvent : UnityEvent<Draggable> { }

    public class CreateCompleteEvent : UnityEvent<List<GameObject>> { }

    public class ScoreAddEvent : UnityEvent<int> { }

    public class ShowAdEvent : UnityEvent { }

    public class UnityAdFinishedEvent : UnityEvent { }

    public class RemoveSomeSticksEvent : UnityEvent { }

    public class FadeHalfCompleteEvent : UnityEvent { }

    public class ButtonPlayEvent : UnityEvent { }

    public class ButtonPauseEvent : UnityEvent { }

    public class ButtonResetEvent : UnityEvent { }

    public class ButtonRestartEvent : UnityEvent { }

    public class ButtonReturnMainMenuEvent : UnityEvent { }

    public class WatchVideoCountFinishEvent : UnityEvent { }

    public class PurchaseCompleteEvent : UnityEvent { }

    public class RestorePurchaseCompleteEvent : UnityEvent { }

}
