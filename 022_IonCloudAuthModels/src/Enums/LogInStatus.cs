/*
 * Login outcomes with explicit integer values; only Ok is positive, the rest are negative.
 */
namespace Ion.Cloud.Auth.Models.Enums {

    public enum LogInStatus: int {

        Ok = 200,

        TokenError = -401,

        GeneralError = -500,

        Exception = -1,

    }

}
