/*
 * Singleton place for the career screen, registered under the name "career".
 */
using UnityEngine;

public class CareerScreen : Place {
    public static readonly CareerScreen PLACE = new CareerScreen();

    protected CareerScreen() : base("career") {
    }
}
