/*
 * Tracks three active quests for the player, counts game events toward them and saves their state.
 * Awake builds realQuests from the quests templates, repeated repeatQuestsTimes with growing
 * targets and XP, then restores the three slot indexes and their progress from PlayerPrefs. Start
 * replaces any slot holding an unavailable quest. Event methods such as DistanceCovered or
 * PickedUpPassenger route into _AddProgressForTypes or its parameter-checking variant, which raise
 * OnQuestDone when a quest reaches full progress. MakeNewQuests refills finished slots, and
 * GameFinished clears one-game progress and saves.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(QuestSettings))]
[RequireComponent(typeof(QuestTextTranslator))]
public class QuestManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; Instance returns whichever QuestManager woke last.
    /// </summary>
    private static QuestManager _instance;
    public delegate void questDone(Quest q);
    public event questDone OnQuestDone;
    /// <summary>
    /// Template quests edited in the inspector. Load copies them into new Quest objects in
    /// realQuests, so later edits to these do not reach the active list.
    /// </summary>
    public Quest[] quests;
    /// <summary>
    /// Three slots, each an index into realQuests. Load replaces the array with a fresh
    /// three-element one unless test mode keeps the inspector values.
    /// </summary>
    public int[] currentQuestIndexes;
    public QuestTextTranslator translator;
    public QuestSettings settings;

    /// <summary>
    /// Holds repeatQuestsTimes copies of quests; round r occupies indexes r*quests.Length to
    /// (r+1)*quests.Length-1.
    /// </summary>
    Quest[] realQuests;

    /// <summary>
    /// When false, the progress methods return without counting, but resets still happen.
    /// </summary>
    public bool IsCounting = true;
    public bool testMode;

    /// <summary>
    /// Growth factors that Load uses for rounds after the first: each factor is r times the rate,
    /// capped by its max. The params values scale param[0] of quests that span games, the
    /// singleRound values scale one-game quests, and the score values scale the xp reward.
    /// </summary>
    public float paramsMultiply;
    public float singleRoundParamsMultiply;
    public float paramsMaxMultiply;
    public float singleRoundMaxMultiply;
    public float scoreMultiply;
    public float scoreMaxMultiply;

    public int repeatQuestsTimes = 1;

    /// <summary>
    /// Highest realQuests index handed out so far; MakeNewQuests advances from here and wraps to 0.
    /// </summary>
    private int maxQuestIndex;
    public int MaxQuestIndex
    {
        get { return maxQuestIndex; }
    }

    /// <summary>
    /// Editor helper that removes the slot index and progress keys that Save writes for slots 0 to
    /// 2.
    /// </summary>
    [ContextMenu("Clear Quest Info")]
    void clearQuestInfo()
    {
        for (int i = 0; i < 3; i++)
        {
            PlayerPrefs.DeleteKey("q" + i.ToString());
            PlayerPrefs.DeleteKey("qv" + i.ToString());
        }
    }

    /// <summary>
    /// Lists quests with no parameters; Start and GetQuestDescText read param[0] of active quests
    /// directly.
    /// </summary>
    [ContextMenu("Find Bad Quests")]
    void FindBadQuests()
    {
        for (int i = 0; i < quests.Length; i++)
        {
            if (quests[i].param == null || quests[i].param.Length == 0)
            {
                Debug.Log("Quest " + i + " is bad");
            }
        }
    }

    /// <summary>
    /// Editor helper that reorders quests so that neighbouring entries share a family less often,
    /// then logs the counts before and after.
    /// </summary>
    [ContextMenu("Find Repetetive Quests")]
    void FindRepetetiveQuests()
    {
        List<int> repetetive = new List<int>();


        // Records the second index of each adjacent same-family pair, so every entry is at least 1
        // and quests[a - 1] below stays in range.
        for (int i = 0; i < quests.Length-1; i++)
        {
            if (Quest.IsThisQuestsFromAFamily(quests[i].type, quests[i + 1].type))
            {
                repetetive.Add(i + 1);
            }
        }

        if (repetetive.Count == 0)
        {
            Debug.Log("No repetetive quests found.");
            return;
        }

        // Half of the flagged entries, rounded up, are swapped: 5 flagged gives 2 plus 1, so 3
        // swaps.
        int oldDirtCount = repetetive.Count;
        int changedTime = repetetive.Count/2;
        if (repetetive.Count % 2 == 1) changedTime++;

        for (int i = 0; i < changedTime; i++)
        {
            int a = repetetive[i];
            int b = 0;
            
            int loopSecure = 0;

            // Draws a random partner b until neither of b's neighbours shares a family with quest
            // a and neither of a's neighbours shares one with quest b. After 20 tries it logs an
            // error and returns, keeping any swaps already made.
            do {
                b = Random.Range(0, quests.Length);
                loopSecure++;

                if (loopSecure > 20)
                {
                    Debug.LogError("error in loop");
                    return;
                }
            } while ((b + 1 < quests.Length && Quest.IsThisQuestsFromAFamily(quests[a].type, quests[b + 1].type)) ||
            (b > 0 && Quest.IsThisQuestsFromAFamily(quests[a].type, quests[b - 1].type))||
            (a + 1 < quests.Length && Quest.IsThisQuestsFromAFamily(quests[b].type, quests[a + 1].type)) ||
            Quest.IsThisQuestsFromAFamily(quests[b].type, quests[a - 1].type));
            
            Swap(a,b);
        }


        repetetive.Clear();

        // Recounts adjacent pairs after swapping; comma collects the first index of each pair for
        // the log line.
        string comma = string.Empty;
        for (int i = 0; i < quests.Length - 1; i++)
        {
            if (Quest.IsThisQuestsFromAFamily(quests[i].type, quests[i + 1].type))
            {
                if (!string.IsNullOrEmpty(comma))
                    comma += ",";
                comma += i;
                repetetive.Add(i + 1);
            }
        }
        string newDirtCount = repetetive.Count==0?"no":repetetive.Count.ToString();
        Debug.Log("Found "+oldDirtCount+" repetetive quests before, " + newDirtCount + " after ("+comma+")");
    }

    void Swap(int a,int b)
    {
        Quest t = quests[a];
        quests[a] = quests[b];
        quests[b] = t;
    }

    bool isLoaded = false;
    public bool IsLoaded
    {
        get { return isLoaded; }
    }

    /// <summary>
    /// Writes each slot's realQuests index under "q"+i and its progress under "qv"+i; Load reads
    /// the same keys.
    /// </summary>
    public void Save()
    {
        for (int i = 0; i < currentQuestIndexes.Length; i++)
        {
            PlayerPrefs.SetInt("q" + i, currentQuestIndexes[i]);
            PlayerPrefs.SetFloat("qv" + i, this[i].ProgressFloat);
        }
    }

    /// <summary>
    /// Builds realQuests and restores the slots; Awake calls it so that this[...] works from the
    /// first Start onward.
    /// </summary>
    void Load()
    {
        int repeat = repeatQuestsTimes;
        realQuests = new Quest[quests.Length * repeat];

        // Round 0 copies the templates unchanged and later rounds scale them. With paramsMultiply
        // 1.5 and paramsMaxMultiply 3, round 1 uses 1.5, round 2 uses 3, and round 3 is capped at
        // 3.
        for (int r = 0; r < repeat; r++)
        {
            float totalMultiply, oneRoundMultiply, rewardMultiply ;
            if (r == 0) 
            rewardMultiply = totalMultiply = oneRoundMultiply = 1f;
            else {
                rewardMultiply = Mathf.Min(r * scoreMultiply, scoreMaxMultiply);

                totalMultiply = Mathf.Min(r * paramsMultiply, paramsMaxMultiply);
                oneRoundMultiply = Mathf.Min(r * singleRoundParamsMultiply, singleRoundMaxMultiply);
                
            }


            for (int i = 0; i < quests.Length; i++)
            {
                // Round r's copy of template i sits at i + r*quests.Length; for example, with 20
                // templates, r = 1 and i = 3 gives index 23.
                int index = i + r * quests.Length;
                realQuests[index] = new Quest();
                realQuests[index].type = quests[i].type;
                realQuests[index].param = new int[quests[i].param.Length];
                realQuests[index].rewardCoins = quests[i].rewardCoins;
                realQuests[index].isNotAvailable = quests[i].isNotAvailable;

                // Only param[0], the target amount, is scaled, and the int cast truncates: 7 * 1.5
                // = 10.5 becomes 10. The other params, which conditions compare against, are
                // copied unchanged.
                for (int para = 0; para < quests[i].param.Length; para++)
                {
                    if (para == 0)
                    {
                        if (settings.isOneGameRoundQuest[(int)realQuests[index].type])
                            realQuests[index].param[0] = (int)(quests[i].param[0] * oneRoundMultiply);
                        else
                            realQuests[index].param[0] = (int)(quests[i].param[0] * totalMultiply);
                    } else {
                        realQuests[index].param[para] = quests[i].param[para];
                    }
                }
                // xp scales with rewardMultiply, while rewardCoins is copied as it is.
                realQuests[index].xp = (int)(quests[i].xp * rewardMultiply);
            }
        }



        maxQuestIndex = 0;

        // A debug build with testMode keeps the inspector's indexes, and skips restoring saved
        // progress, only if there are at least three of them.
        bool keepInspectorIndexes = (Debug.isDebugBuild && testMode);

        if (!keepInspectorIndexes || currentQuestIndexes == null || currentQuestIndexes.Length < 3)
        {
            currentQuestIndexes = new int[3];
            keepInspectorIndexes = false;
        }
        for (int i = 0; i < currentQuestIndexes.Length; i++) {
            // A missing key defaults to the slot number, so a fresh player starts with realQuests
            // 0, 1 and 2.
            int savedIndex = PlayerPrefs.GetInt("q"+i , i);
            if (!keepInspectorIndexes)
            {
                currentQuestIndexes[i] = savedIndex;
                realQuests[currentQuestIndexes[i]].SetProgress(PlayerPrefs.GetFloat("qv" + i, 0f));
            }

            // maxQuestIndex ends as the largest slot index, so MakeNewQuests continues after the
            // furthest quest reached.
            if (currentQuestIndexes[i] > maxQuestIndex)
                maxQuestIndex = currentQuestIndexes[i];

           
        }

        isLoaded = true;
    }

    /// <summary>
    /// Runs after Awake's Load. A slot whose quest is unavailable, by its own flag or by its type
    /// in settings, gets progress equal to its target param[0]. If any such slot was found,
    /// MakeNewQuests then replaces the slots whose quests report Finished.
    /// </summary>
    void Start() {
        bool anyUnavailable = false;
        for (int i = 0; i < currentQuestIndexes.Length; i++)
        {
            if (realQuests[currentQuestIndexes[i]].isNotAvailable || settings.IsNotAvailable[(int)realQuests[currentQuestIndexes[i]].type])
            {
                realQuests[currentQuestIndexes[i]].SetProgress(realQuests[currentQuestIndexes[i]].param[0]);
                anyUnavailable = true;
            }
        }

        if (anyUnavailable)
            MakeNewQuests();
    }

    public void GuessQuestsIfNeeded()
    {
        _GuessQuests(true);
    }
    public void FixQuests()
    {
        _GuessQuests(false);
    }


    /// <summary>
    /// Picks a starting index by summing realQuests xp until the running total reaches karma. With
    /// karma fixed at 0, the loop stops at index 0 whenever realQuests[0].xp is 0 or more.
    /// </summary>
    void _GuessQuests(bool checkForCurrentQuests)
    {
            int karma = 0;
            int xp = 0;
            int theIndex = 0;

            for (int i = 0; i < realQuests.Length; i++)
            {
                xp += realQuests[i].xp;
                if (xp >= karma)
                {
                    theIndex = i;
                    break;
                }
            }

            // The lowest of the three slot indexes.
            int currentIndex = int.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                currentIndex = Mathf.Min(currentIndex, currentQuestIndexes[i]);
            }

            // GuessQuestsIfNeeded moves the slots to theIndex, theIndex+1 and theIndex+2 only when
            // the lowest slot lies before theIndex, while FixQuests always moves them.
            if (checkForCurrentQuests)
            {
                if (currentIndex < theIndex)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        currentQuestIndexes[i] = theIndex + i;
                    }
                }
            } else {
                for (int i = 0; i < 3; i++)
                {
                    currentQuestIndexes[i] = theIndex + i;
                }
            }
    }

    /// <summary>
    /// Registers the singleton and loads before any Start runs, so QuestDoneNotifier's Start can
    /// subscribe through Instance.
    /// </summary>
    void Awake()
    {
        _instance = this;
        Load();
    }
    
    public static QuestManager Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Maps slot 0 to 2 through currentQuestIndexes to the Quest object in realQuests, so progress
    /// changed through it changes the stored quest.
    /// </summary>
    public Quest this[int index]
    {
        get { return realQuests[currentQuestIndexes[index]]; }
    }

    /// <summary>
    /// Raises OnQuestDone with the slot's quest and does nothing when there are no subscribers.
    /// </summary>
    private void _QuestCompleted(int i)
    {
        Quest q = this[i];
        if (OnQuestDone != null)
            OnQuestDone(q);
    }

    /// <summary>
    /// Resets unfinished slot quests whose type is in types; finished quests keep their progress.
    /// </summary>
    private void _ClearProgressForTypes(params QuestType[] types)
    {

        for (int i = 0; i < currentQuestIndexes.Length; i++)
        {
            Quest q = this[i];
            if (q.Finished) continue;

            for (int t = 0; t < types.Length; t++)
            {
                if (q.type == types[t])
                {
                    q.Reset();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// For each unfinished slot whose type is listed, adds progressAmount once, and the break keeps
    /// a duplicated type from counting twice. It raises OnQuestDone when ProgressPercent reaches 1.
    /// </summary>
    private void _AddProgressForTypes(float progressAmount, params QuestType[] types)
    {
        if (!IsCounting) return;

        for (int i = 0; i < currentQuestIndexes.Length; i++)
        {
            Quest q = this[i];
            if (q.Finished) continue;

            for (int t = 0; t < types.Length; t++)
            {
                if (q.type == types[t])
                {
                    q.ProgressHappened(progressAmount);
                    if (q.ProgressPercent >= 1f)
                        _QuestCompleted(i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Works like _AddProgressForTypes for one type, but every condition must hold. Each condition
    /// compares q.param[paramIndex] on the left with paramValue on the right. A quest with too few
    /// params never matches, and an empty condition list always matches.
    /// </summary>
    private void _AddProgressForTypesConsideringParameter(float progressAmount, QuestType type, params ParameterCondition[] parameterConditions)
    {
        if (!IsCounting) return;

        for (int i = 0; i < currentQuestIndexes.Length; i++)
        {
            Quest q = this[i];
            if (q.Finished) continue;

            if (q.type == type)
            {
                bool allCorrect = true;

                for (int p = 0; p < parameterConditions.Length; p++)
                {
                    ParameterCondition pcond = parameterConditions[p];
                    if (q.param.Length <= pcond.paramIndex)
                    {
                        allCorrect = false;
                        break;
                    }
                    if (!IsConditionMet(q.param[pcond.paramIndex], pcond.matchCondition, pcond.paramValue))
                    {
                        allCorrect = false;
                        break;
                    }
                }

                if (allCorrect)
                {
                    q.ProgressHappened(progressAmount);
                        if (q.ProgressPercent >= 1f)
                            _QuestCompleted(i);
                }
            }
        }
    }

    /// <summary>
    /// Unknown operators fall through to the equality test.
    /// </summary>
    bool IsConditionMet(int p1, MatchingOperators opr, int p2)
    {

        switch (opr)
        {
            default:
            case MatchingOperators.EqualTo:
                return p1 == p2;
            case MatchingOperators.MoreThan:
                return p1 > p2;
            case MatchingOperators.MoreThanOrEqualTo:
                return p1 >= p2;
            case MatchingOperators.LessThan:
                return p1 < p2;
            case MatchingOperators.LessThanOrEqualTo:
                return p1 <= p2;
        }
    }


    
    /// <summary>
    /// Resets unfinished quests flagged in settings.isOneGameRoundQuest, so one-game progress
    /// counts only within a single run.
    /// </summary>
    public void ResetProgressForOneGameTypes()
    {

        for (int i = 0; i < currentQuestIndexes.Length; i++)
        {
            Quest q = this[i];
            if (q.Finished) continue;

            if (settings.isOneGameRoundQuest[(int)q.type])
            {
                q.Reset();
            }
        }
    }

    public void BoughtSomethingFromStore()
    {
        _AddProgressForTypes(100, QuestType.BuySomething);
    }
    /// <summary>
    /// Speed is truncated to an int before comparing. GoLessThanXSpeed counts distance while
    /// param[1] &gt; speed: with param[1] at 60 and a speed of 55.9, 60 &gt; 55 holds. The all-time
    /// and one-game variants use the same test.
    /// </summary>
    public void DistanceCovered(float deltaDistance, bool isInSideLanes, bool isAccelerating, float speed)
    {
        _AddProgressForTypes(deltaDistance, QuestType.CoverDistance, QuestType.CoverDistanceOneGame);
        _AddProgressForTypesConsideringParameter(deltaDistance, QuestType.GoLessThanXSpeed, new ParameterCondition(1, MatchingOperators.MoreThan, (int)speed));
        _AddProgressForTypesConsideringParameter(deltaDistance, QuestType.GoLessThanXSpeedOneGame, new ParameterCondition(1, MatchingOperators.MoreThan, (int)speed));
        _AddProgressForTypesConsideringParameter(deltaDistance, QuestType.GoMoreThanXSpeed, new ParameterCondition(1, MatchingOperators.LessThan, (int)speed));
        _AddProgressForTypesConsideringParameter(deltaDistance, QuestType.GoMoreThanXSpeedOneGame, new ParameterCondition(1, MatchingOperators.LessThan, (int)speed));
        if (isInSideLanes)
            _AddProgressForTypes(deltaDistance, QuestType.CoverDistanceInSideLanes, QuestType.CoverDistanceInSideLanesOneGame);
        if (isAccelerating)
            _AddProgressForTypes(deltaDistance, QuestType.CoverDistanceWithGas, QuestType.CoverDistanceWithGasOneGame);
    }

    public void EarnedMoney(int amount = 1)
    {
        _AddProgressForTypes(amount, QuestType.EarnMoney, QuestType.EarnMoneyOneGame);
    }

    public void PickedUpPassenger(PassengerType type, bool byHorn, bool isCarFull)
    {
        _AddProgressForTypes(1, QuestType.PickUpPassengers, QuestType.PickUpPassengersOneGame);
        _AddProgressForTypesConsideringParameter(1, QuestType.PickUpSpecificPassenger, new ParameterCondition(1, MatchingOperators.EqualTo, (int)type));
        _AddProgressForTypesConsideringParameter(1, QuestType.PickUpSpecificPassengerOneGame, new ParameterCondition(1, MatchingOperators.EqualTo, (int)type));

        if (byHorn)
            _AddProgressForTypes(1, QuestType.PickUpPassengerByHorn,QuestType.PickUpPassengerByHornOneGame);
        if (isCarFull)
            _AddProgressForTypes(1, QuestType.FillYourCarWithPassengers);
    }

    public void DropOffPassenger(PassengerType type, bool wasAloneEntireTrip)
    {
        _AddProgressForTypes(1, QuestType.DropOffPassengers,QuestType.DropOffPassengersOneGame);
        _AddProgressForTypesConsideringParameter(1, QuestType.DropOffSpecificPassengers, new ParameterCondition(1, MatchingOperators.EqualTo, (int)type));
        _AddProgressForTypesConsideringParameter(1, QuestType.DropOffSpecificPassengersOneGame, new ParameterCondition(1, MatchingOperators.EqualTo, (int)type));
        if (wasAloneEntireTrip)
            _AddProgressForTypes(1, QuestType.GoTripOnePassengerOnly);
    }

    public void AmbulanceAvoided()
    {
        _AddProgressForTypes(1, QuestType.AvoidAmbulance,QuestType.AvoidAmbulanceOneGame);
    }
    public void CrashIntoAmbulance(int totalDistance)
    {
        _Crash(totalDistance);
        _AddProgressForTypes(1, QuestType.CrashWithAmbulance);
    }
    /// <summary>
    /// A cone counts only toward cone quests and not as a crash.
    /// </summary>
    public void CrashedIntoObstacle(ObstacleType type, int totalDistance)
    {
        if (type == ObstacleType.Cone)
        {
            _HitCone();
        } else {
            _Crash(totalDistance);
            _AddProgressForTypesConsideringParameter(1, QuestType.HitObstacle, 
                new ParameterCondition(1, MatchingOperators.EqualTo, (int)type));   
        }
    }

    public void CrashedIntoCar(CarType type, int totalDistance)
    {
        _Crash(totalDistance);
        _AddProgressForTypesConsideringParameter(1, QuestType.CrashIntoSpecificCar,
            new ParameterCondition(1, MatchingOperators.EqualTo, (int)type));
    }

    /// <summary>
    /// CrashBetween matches when param[1] &lt;= totalDistance &lt;= param[2]; with 100 and 500, a
    /// crash at 300 counts and one at 600 does not.
    /// </summary>
    void _Crash(int totalDistance)
    {
        _AddProgressForTypes(1, QuestType.Crash);
        _AddProgressForTypesConsideringParameter(1, QuestType.CrashBetween, 
                           new ParameterCondition(1, MatchingOperators.LessThanOrEqualTo, totalDistance),
                           new ParameterCondition(2, MatchingOperators.MoreThanOrEqualTo, totalDistance));
    }

    public void NearMiss()
    {
        _AddProgressForTypes(1, QuestType.NearMiss,QuestType.NearMissOneGame);
    }

    public void Horn()
    {
        _AddProgressForTypes(1, QuestType.Horn,QuestType.HornOneGame);
    }

    public void HornForCar(CarType type)
    {
        _AddProgressForTypesConsideringParameter(1, QuestType.HornForSpecificCar, new ParameterCondition(1, MatchingOperators.EqualTo, (int)type));
    }

    public void PassedSpeedBump(bool isAccelerating, bool throughEmptyBlock)
    {
        if (isAccelerating)
            _AddProgressForTypes(1, QuestType.HitBumpWithGas);
        if (throughEmptyBlock)
            _AddProgressForTypes(1, QuestType.PassBumpEmptyBlock);
    }

    public void UsedSecondChance()
    {
        _AddProgressForTypes(1, QuestType.UseSecondChance);
    }
    public void StopBehindRedLight()
    {
        _AddProgressForTypes(1, QuestType.StopAtRedLight, QuestType.StopAtRedLightOneGame);
    }
    public void PassedRedLight()
    {
        _AddProgressForTypes(1, QuestType.PassRedLight);
    }
    public void Jumped()
    {
        _AddProgressForTypes(1, QuestType.Jump,QuestType.JumpOneGame);
    }

    public void Fixed(Consumables part)
    {
        _AddProgressForTypes(1, QuestType.FixYourCar);
        _AddProgressForTypesConsideringParameter(1, QuestType.FixSpecificPart, new ParameterCondition(1, MatchingOperators.EqualTo, (int)part));
    }

    public void GotTicket()
    {
        _AddProgressForTypes(1, QuestType.GetTickets,QuestType.GetTicketsOneGame);
    }
    public void FleePolice()
    {
        _AddProgressForTypes(1, QuestType.FleePolice);
    }

    public void GereftanPolice()
    {
        _AddProgressForTypes(1, QuestType.GereftanPolice);
    }

    void _HitCone()
    {
        _AddProgressForTypes(1, QuestType.HitCone, QuestType.HitConeOneGame);
    }

    public void PayTheBegger()
    {
        _AddProgressForTypes(1, QuestType.PayTheBegger);
    }

    public void ScaredPeople(PassengerType type)
    {
        _AddProgressForTypes(1, QuestType.ScarePeople, QuestType.ScarePeopleOneGame);
    }

    public void HadFlatTyre()
    {
        _AddProgressForTypes(1, QuestType.HaveFlatTyre);
    }

    public void GameStarted()
    {
        _AddProgressForTypes(1, QuestType.PlayGames);
    }

    /// <summary>
    /// Clears unfinished one-game progress before saving, so it does not carry into the next run.
    /// </summary>
    public void GameFinished()
    {
        ResetProgressForOneGameTypes();
        Save();
    }

    public bool HasCompletedQuest()
    {
        for (int i = 0; i < 3; i++)
        {
            if (this[i].Finished)
                return true;
        }
        return false;
    }

    /// <summary>
    /// For each finished slot, advances maxQuestIndex, wrapping to 0 at the end of realQuests. It
    /// retries the same slot (i--) while the candidate is already in a slot, is a BuySomething
    /// quest, is unavailable, or shares a family with another unfinished slot. For example, with
    /// maxQuestIndex at 7 and slot 1 finished, if 8 is BuySomething and 9 passes, slot 1 gets 9
    /// with its progress reset.
    /// </summary>
    public void MakeNewQuests()
    {
        bool haveToSave = false;

        for (int i = 0; i < 3; i++)
        {
            if (this[i].Finished)
            {
                haveToSave = true;
                maxQuestIndex++;
                
                if (maxQuestIndex >= realQuests.Length)
                    maxQuestIndex = 0;

                if (IsQuestActive(maxQuestIndex))
                {
                    i--;
                    continue;
                }

                if (realQuests[maxQuestIndex].type == QuestType.BuySomething)
                {
                    i--;
                    continue;
                }
                
                if (settings.IsNotAvailable[(int)realQuests[maxQuestIndex].type] || realQuests[maxQuestIndex].isNotAvailable)
                {
                        i--;
                    continue;
                }

                bool family = false;

                for (int q=0;q<3;q++) {
                    if (q!=i && !this[q].Finished) {
                        if (Quest.IsThisQuestsFromAFamily(realQuests[maxQuestIndex].type, this[q].type))
                        {
                                family = true;
                            break;
                        }
                    }
                }

                if (family)
                {
                    i--;
                    continue;
                }


                currentQuestIndexes[i] = maxQuestIndex;
                this[i].Reset();
            }
        }

        // save once only
        if (haveToSave)
            Save();
    }


    /// <summary>
    /// Checks only the three slots.
    /// </summary>
    public bool IsQuestActive(int questIndex)
    {
        for (int i = 0; i < 3; i++)
        {
            if (currentQuestIndexes[i] == questIndex)
                return true;
        }
        return false;
    }

    public bool IsThisTyppeOfQuestActiveNow(QuestType t)
    {
        for (int i = 0; i < 3; i++)
        {
            if (realQuests[currentQuestIndexes[i]].type == t) return true;
        }
        return false;
    }

    /// <summary>
    /// Fills {0} of the translated description with the target param[0].
    /// </summary>
    public string GetQuestDescText(Quest quest)
    {
        return string.Format(translator.GetQuestDescText(quest,settings), quest.param[0]);
    }
}
