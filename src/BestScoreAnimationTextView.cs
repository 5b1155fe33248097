/*
 * Declares an empty view type that only inherits its behaviour from BaseView.
 */
using UnityEngine;

public class BestScoreAnimationTextView : BaseView<BestScoreAnimationTextView> {
}
