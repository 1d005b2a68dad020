/*
 * Request and response shapes for a GET of user activity; the response maps the JSON "activity"
 * field to a list of strings.
 */
using System.Collections.Generic;

using JsonFx.Json;

namespace ZensaRex.Warriors
{
	[ RequestConfig( "/warriors/user-activity", HttpMethod.GET ) ]
	public sealed class PlayerActivityRequestDTO : IRequestDTO
	{
		public  PlayerActivityRequestDTO()
		{
		}
	}

	public sealed class PlayerActivityResponseDTO : IResponseDTO
	{
		public PlayerActivityResponseDTO()
		{
		}

    [JsonName("activity")]
    public List<string> Activity { get; set; }
	}
}
