// Draws each FireVertex as a point sprite that flies out from its start position, slows under
// Acceleration and fades out over Duration.

float4x4 World;
float4x4 View;
float4x4 Projection;
float CurrentTime;
float Duration;
float3 Acceleration;
float Scale;
int ViewportHeight;
texture FireTexture;

sampler FireSampler = sampler_state
{
    Texture = (FireTexture);
    MinFilter = Linear;
    MagFilter = Linear;
    MipFilter = Point;
};

// Laid out as FireVertex.VertexElements declares it.
struct VertexInput
{
    float3 Position : POSITION0;
    float Size : PSIZE0;
    float3 Velocity : POSITION1;
    float StartTime : PSIZE1;
    float4 Random : COLOR0;
};

struct VertexOutput
{
    float4 Position : POSITION0;
    float Size : PSIZE0;
    float4 Color : COLOR0;
};

VertexOutput FireVertexShader(VertexInput input)
{
    VertexOutput output;

    // A particle waits while its age is negative and is hidden until then.
    float age = CurrentTime - input.StartTime;
    float3 position = input.Position + input.Velocity * age + Acceleration * age * age / 2;

    output.Position = mul(mul(mul(float4(position, 1), World), View), Projection);
    output.Size = input.Size * Scale * ViewportHeight / output.Position.w;
    output.Color = float4(1, 1, 1, step(0, age) * saturate(1 - age / Duration));

    return output;
}

float4 FirePixelShader(float2 textureCoordinate : TEXCOORD0, float4 color : COLOR0) : COLOR0
{
    return tex2D(FireSampler, textureCoordinate) * color;
}

technique Fireball
{
    pass P0
    {
        VertexShader = compile vs_2_0 FireVertexShader();
        PixelShader = compile ps_2_0 FirePixelShader();
    }
}
