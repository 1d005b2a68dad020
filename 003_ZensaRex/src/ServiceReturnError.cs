/*
 * Enumerates the error causes a service call can report, covering connectivity, server,
 * verification, PvP and bingo-card failures.
 */
using UnityEngine;

public enum ServiceReturnError
{
	ServerNotFound,
	ServerError,
	SecurityError,
	Other,
	Offline,
	NotModified,
	ResponseFailedVerification,
	LeaderboardsServiceError,
	IdentityOffline,
	Conflict,
	SystemTimeVerificationFailed,
	PvpMalformedRequest,
	PvpBadRequest,
	PvpNotEnoughStamina,
	PvpInvalidSessionToken,
	PvpNoSeasonActive,
	PvpServerError,
	PvpServiceUnavailable,
	MalformedBingoCardJsonError,
	NONE
}
