/*
 * Declares a tutorial that is shown with an Action as its continuation.
 */
using System;

public interface ITutorial {
	void Show(Action continuation);
}
