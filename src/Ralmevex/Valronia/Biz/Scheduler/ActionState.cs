/*
 * Names four action states; Initial comes first, so it is the default value.
 */
namespace Ralmevex.Valronia.Biz.Scheduler {
	public enum ActionState {
		Initial,
		Run,
		Stop,
		Disable
	}
}
