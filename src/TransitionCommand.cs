/// <summary>
/// Transition commands that the config panel hands to the transition overlay; the values are those
/// of Constants.TRANSITION_COMMAND_BACK_INIT_PANEL and TRANSITION_COMMAND_CREDITS.
/// </summary>
public enum TransitionCommand {
    CONFIG_BACK = 4,
    CONFIG_CREDITS = 7
}
