// Placeholder for the program's hidden strings: no text is decoded here. GetString gives back the id's
// digits, and each _NNN constant holds its own name.
internal static class LocalizedStrings
{
    /// <summary>
    /// Every value equals its constant's name, so any text built from these shows which constants
    /// went into it. For example, the tests expect exported file names such as _516Second_531, with
    /// the subject between two constants.
    /// </summary>
    public const string _509 = "_509";
    public const string _510 = "_510";
    public const string _511 = "_511";
    public const string _512 = "_512";
    public const string _513 = "_513";
    public const string _514 = "_514";
    public const string _515 = "_515";
    public const string _516 = "_516";
    public const string _517 = "_517";
    public const string _518 = "_518";
    public const string _519 = "_519";
    public const string _520 = "_520";
    public const string _521 = "_521";
    public const string _522 = "_522";
    public const string _523 = "_523";
    public const string _524 = "_524";
    public const string _525 = "_525";
    public const string _526 = "_526";
    public const string _527 = "_527";
    public const string _528 = "_528";
    public const string _529 = "_529";
    public const string _530 = "_530";
    public const string _531 = "_531";
    public const string _532 = "_532";
    public const string _533 = "_533";
    public const string _534 = "_534";
    public const string _535 = "_535";
    public const string _536 = "_536";
    public const string _537 = "_537";
    public const string _538 = "_538";
    public const string _539 = "_539";
    public const string _540 = "_540";
    public const string _541 = "_541";
    public const string _542 = "_542";
    public const string _544 = "_544";
    public const string _545 = "_545";
    public const string _546 = "_546";
    public const string _547 = "_547";
    public const string _548 = "_548";
    public const string _549 = "_549";
    public const string _550 = "_550";
    public const string _551 = "_551";
    public const string _552 = "_552";
    public const string _553 = "_553";
    public const string _554 = "_554";
    public const string _556 = "_556";
    public const string _557 = "_557";
    public const string _558 = "_558";
    public const string _559 = "_559";
    public const string _560 = "_560";
    public const string _561 = "_561";
    public const string _562 = "_562";
    public const string _563 = "_563";
    public const string _564 = "_564";
    public const string _713 = "_713";

    /// <summary>
    /// For a non-negative id the result is just its decimal digits, so 5667955 gives "5667955". It
    /// therefore never equals one of the underscore-led constants above, and two different ids
    /// never give the same text. A caller that compares a reply against GetString, as the
    /// activation check does, matches only a reply made of those exact digits.
    /// </summary>
    public static string GetString(int id)
    {
        return id.ToString();
    }
}
