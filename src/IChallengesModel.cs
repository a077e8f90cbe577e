/*
 * Co-loadable list of challenges with a settable selection and a send method.
 */
using System.Collections.Generic;

public interface IChallengesModel : CoLoadableModel
{
    Challenge SelectedChallenge { get; set; }
    List<Challenge> Challenges { get; }    
    void SendChallenge(Challenge challenge);
}
