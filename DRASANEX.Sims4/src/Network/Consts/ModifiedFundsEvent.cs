
/*
 * Gives each kind of money change an integer code, in two families of names that share one number
 * range. Telemetry names run from 1 to 25, Funds names from 1 to 34, and 0 stays Undefined. C#
 * lets several names hold one value, so a Telemetry member and the Funds member with the same
 * number are one enum value, and either name can be read or written.
 */
namespace DRASANEX.Sims4.Network.Consts 
{
    /// used for client notification to apply fund changes to UI without waiting for
    /// client refresh
    public enum ModifiedFundsEvent
    {
        /// <summary>
        /// Undefined is also the default value of a field of this type that was never set.
        /// </summary>
        Undefined = 0,
        TelemetryInteractionCost = 1,
        TelemetryInteractionReward = 2,
        TelemetryEventCost = 3,
        TelemetryEventReward = 4,
        TelemetryObjectBuy = 5,
        TelemetryObjectSell = 6,
        TelemetryStructureBuy = 7,
        TelemetryStructureSell = 8,
        TelemetryCasBuy = 9,
        TelemetryBlueprintConstructed = 10,
        TelemetryLotBuy = 11,
        TelemetryLotSell = 12,
        TelemetryHouseholdTransferGain = 13,
        TelemetryHouseholdTransferLoss = 14,
        TelemetrySimPointsExchanged = 15,
        TelemetrySimWalletFunded = 16,
        TelemetrySimWalletEmptied = 17,
        TelemetryCraftingCost = 18,
        TelemetryMoneyCheat = 19,
        TelemetryMoneyCareer = 20,
        TelemetryMoneyAspirationReward = 21,

        TelemetryMoneyRoyalty = 22,

        TelemetryMoneyFireInsurance = 23,
        TelemetryLoansSimDeath = 24,
        TelemetryMoneyObjectMarketplaceSale = 25,

        /// <summary>
        /// Each name here equals the Telemetry name with the same number. So FundsCasBuy ==
        /// TelemetryCasBuy is true, and a switch listing both as cases does not compile.
        /// </summary>
        FundsInteractionCost = 1,
        FundsInteractionReward = 2,
        FundsEventCost = 3,
        FundsEventReward = 4,
        FundsObjectBuy = 5,
        FundsObjectSell = 6,
        FundsStructureBuy = 7,
        FundsStructureSell = 8,
        FundsCasBuy = 9,
        FundsBlueprintConstructed = 10,
        FundsLotBuy = 11,
        FundsLotSell = 12,
        FundsHouseholdTransferGain = 13,
        FundsHouseholdTransferLoss = 14,
        FundsSimPointsExchanged = 15,
        FundsSimWalletFunded = 16,
        FundsSimWalletEmptied = 17,
        FundsCraftingCost = 18,
        FundsMoneyCheat = 19,
        FundsMoneyCareer = 20,
        FundsMoneyAspirationReward = 21,

        FundsMoneyRoyalty = 22,

        FundsMoneyFireInsurance = 23,
        FundsMoneyVacation = 24,
        FundsRetailItemBuy = 25,
        /// <summary>
        /// Values from 26 upward exist only under Funds names.
        /// </summary>
        FundsRetailProfits = 26,
        FundsRetailTransferGain = 27,
        FundsRetailTransferLoss = 28,
        FundsHolidayLottery = 29,
        FundsLifestyleBrand = 30,
        FundsRoommateRent = 31,
        FundsSplitHousehold = 32,
        FundsTuitionCost = 33,
        FundsScholarshipSurplus = 34,
    };
}
