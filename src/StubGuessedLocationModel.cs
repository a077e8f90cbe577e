/// <summary>
/// Guessed location; no guess can be made here, so it is the one set in the stub's fields.
/// </summary>
public class StubGuessedLocationModel : AbstractStubLocationModel, GuessedLocationModel
{
}
